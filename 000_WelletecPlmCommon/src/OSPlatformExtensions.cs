using System.Runtime.InteropServices;

namespace Welletec.Plm.Common;

public static class OSPlatformExtensions
{
   /// <summary>
   /// The name of the operating system for reports: on Linux the PRETTY_NAME of /etc/os-release
   /// (e.g. "Debian GNU/Linux 12 (bookworm)"); elsewhere, or where that file names none, RuntimeInformation.OSDescription.
   /// </summary>
   public static string GetOSPlatformName()
   {
      const string prettyName = "PRETTY_NAME=";
      if (OperatingSystem.IsLinux() && File.Exists("/etc/os-release"))
      {
         var line = File.ReadLines("/etc/os-release").FirstOrDefault(x => x.StartsWith(prettyName));
         if (line != null)
            return line[prettyName.Length..].Trim('"');
      }

      return RuntimeInformation.OSDescription;
   }
}
