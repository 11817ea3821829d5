/*
 * Checks that SetStubVersions writes an audit.dataexchange entry to the security log. The entry
 * names the version and its stub flag before and after. An ini beside the test binaries turns the
 * log on for one program start and is removed afterwards.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using Welletec.Plm.Tests.AppServerWorkflow;
using Xunit;

namespace Welletec.Plm.Tests.MainSystem;

/// <summary>
/// Shares the collection with AuditorStartTests, so these tests do not run in parallel with the
/// others that write the same ini.
/// </summary>
[Collection(nameof(AuditorStartTests))]
public class DistributedAuditTests
{
   [Fact]
   public void StubChangeIsAuditedWithTheVersionsStateBeforeAndAfter()
   {
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      // SecurityLogIncludeTags limits the log to the audit.dataexchange tag, and SecurityLogPath
      // sends it to this test's folder.
      File.WriteAllText(ini, $"[Log]\nSecurityLogEnable=1\nSecurityLogIncludeTags=audit.dataexchange\nSecurityLogPath={folder}\n");
      try
      {
         // The program's start opens the audit log; its stop closes it.
         using var db = new MainSystemDatabase();
         using (LogOperationContext.CreateNew("s-5", "petrov", "SetStubVersions", "IDistributedContract"))
            db.Call<IDistributedContract, object>(s => s.SetStubVersions([new object[] { 259, true }]));
      }
      finally
      {
         // Later program starts in this process would otherwise read the leftover ini and log too.
         File.Delete(ini);
      }

      var text = File.ReadAllText(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
      Assert.Contains("<SharedObjectPropertiesUpdate db=", text);
      Assert.Contains("<Version objectId=\"258\" versionId=\"259\" type=\"Деталь\" product=\"P-1\" version=\"2\">", text);
      // Identifiers are matched only as 36-character GUID text; the flag goes from false to true
      // for version 259.
      Assert.Matches("<Before identifier=\"[0-9a-f-]{36}\" stub=\"false\" /><After identifier=\"[0-9a-f-]{36}\" stub=\"true\" />", text);
   }
}
