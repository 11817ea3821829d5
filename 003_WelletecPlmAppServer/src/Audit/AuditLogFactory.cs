/*
 * Builds the XML security audit logger from the main INI log options. The options are include and
 * exclude tag filters, a per-file size limit in megabytes and a target directory. When no
 * directory is set, it defaults to a per-platform folder keyed by version, day, working folder and
 * process name. IsEnabled reads the INI again on each call. Create makes the directory before
 * handing it to the rolling appender.
 */
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Welletec.Plm.AppServer.Audit;

internal class AuditLogFactory : IAuditLogFactory
{
   private const string AuditLogFilePrefix = "SecurityLog";

   public bool IsEnabled =>
      new LoodsmanAppServerMainIni().GetLogOption("SecurityLogEnable", "0") == "1";

   public XmlLogger Create()
   {
      var config = new LoodsmanAppServerMainIni();
      // The startup tag is always added to the include list, so startup events match it whatever
      // the setting lists.
      var include = config.GetLogOption("SecurityLogIncludeTags", "*") + " " + Tags.Startup;
      var exclude = config.GetLogOption("SecurityLogExcludeTags", "");
      // A non-integer value leaves size at 0.
      int.TryParse(config.GetLogOption("SecurityLogSizeLimit", "100"), out var size);
      var dirpath = config.GetLogOption("SecurityLogPath", "");

      var currentDate = DateTime.Now.ToString("yyyy-MM-dd");

      using var process = Process.GetCurrentProcess();
      var processName = process.ProcessName;
      var loodsmanServerFolder = new DirectoryInfo(Directory.GetCurrentDirectory()).Name;
      // Dots become hyphens, e.g. folder "srv" and process "app.host" give "srv-app-host".
      var folderPostfix = $"{loodsmanServerFolder}-{processName}".Replace(".", "-");

      var version = Program.GetVersion();

      if (string.IsNullOrWhiteSpace(dirpath))
      {
         dirpath = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? Path.Combine(
               Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
               "WELLETEC", "LOODSMAN", "Logs", "AppServerAudit", $"Loodsman {version.Major}.{version.Minor}.{version.Build}",
               $"{currentDate}_{folderPostfix}")
            : Path.Combine(
               "/var/log/welletec/loodsman/app-server-audit",
               $"app-server-{version.Major}.{version.Minor}.{version.Build}",
               $"{currentDate}_{folderPostfix}");
      }

      Directory.CreateDirectory(dirpath);

      return new XmlLogger(
         new RollingFileAppender(dirpath, AuditLogFilePrefix, (long)size * 1024 * 1024),
         new TagFilter(include, exclude));
   }
}
