using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerWorkflow;
using Xunit;

namespace Welletec.Plm.Tests.MeasureEffectivity;

/// <summary> The changes of the effectivity configuration, called over the SOAP endpoint, are audited under audit.md.effectivity (one audit log a process). </summary>
[Collection(nameof(AuditorStartTests))]
public sealed class ConfigEffectivityAuditTests
{
   [Fact]
   public async Task A_rename_is_audited_with_the_old_name_read_before_it()
   {
      using var db = new AppServerDatabase();
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      File.WriteAllText(ini, $"[Log]\nSecurityLogEnable=1\nSecurityLogIncludeTags=audit.md.effectivity\nSecurityLogPath={folder}\n");
      try
      {
         await using (var factory = ProgramSession.Factory(db))
         {
            var client = await ProgramSession.LoginAsync(db, factory, "eff-audit");
            var idEff = await ProgramSession.SoapAsync(client, "IConfigEffectivityContract", "NewEffectivityType", ("name", "Serial"));
            await ProgramSession.SoapAsync(client, "IConfigEffectivityContract", "RenameEffectivityType", ("idEff", idEff), ("stNewName", "Lot"));
         }
      }
      finally
      {
         File.Delete(ini);
      }

      var text = File.ReadAllText(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
      Assert.Contains("operation=\"IConfigEffectivityContract.NewEffectivityType\" access=\"create\" name=\"Serial\" />", text);
      Assert.Contains("operation=\"IConfigEffectivityContract.RenameEffectivityType\" access=\"modify\" name=\"Serial\" newName=\"Lot\" />", text);
   }
}
