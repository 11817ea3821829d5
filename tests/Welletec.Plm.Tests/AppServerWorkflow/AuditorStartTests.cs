using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

/// <summary>The audit log is one per process (static Auditor), so these tests run alone.</summary>
[CollectionDefinition(nameof(AuditorStartTests), DisableParallelization = true)]
public class AuditorStartCollection;

[Collection(nameof(AuditorStartTests))]
public class AuditorStartTests
{
   [Fact]
   public async Task ProgramStartOpensTheAuditLogAndAPacketLoggedThroughAuditorLandsInIt()
   {
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      File.WriteAllText(ini, $"[Log]\nSecurityLogEnable=1\nSecurityLogExcludeTags=audit.file\nSecurityLogPath={folder}\n");
      try
      {
         await using (var factory = new AppServerFactory())
         {
            factory.CreateClient();
            Assert.True(Auditor.IsSessionAuditEnabled);
            Assert.False(Auditor.IsTagEnabled(Auditor.FileTag));
            using (LogOperationContext.CreateNew("s-7", "petrov", "Connect", "IMainContract"))
               Auditor.StartSession("plm", "petrov");
         }

         // The host's own run loop fires ApplicationStopped, which may come just after the factory's disposal returns.
         Assert.True(SpinWait.SpinUntil(() => !Auditor.IsSessionAuditEnabled, TimeSpan.FromSeconds(10)));
         var text = File.ReadAllText(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
         Assert.Contains("session=\"s-7\"", text);
         Assert.Contains("<SessionStart db=\"plm\" user=\"petrov\" operation=\"IMainContract.Connect\" successful=\"true\" />", text);
      }
      finally
      {
         File.Delete(ini);
      }
   }
}
