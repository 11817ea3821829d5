/*
 * Checks that starting the program opens the audit log from the main ini file and that sign-ins
 * and object creation are written to it. Through the program, session s-7 logs in, session s-8
 * fails to log in with a wrong password, and a new object is created. Only after the host has
 * stopped and the log has closed is the single log file read.
 */
using System.Net;
using System.Net.Http.Json;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.EditObject;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

/// <summary>The audit log is one per process (static Auditor), so these tests run alone.</summary>
[CollectionDefinition(nameof(AuditorStartTests), DisableParallelization = true)]
public class AuditorStartCollection;

[Collection(nameof(AuditorStartTests))]
public class AuditorStartTests
{
   [Fact]
   public async Task ProgramStartOpensTheAuditLogWhereTheSignInsAndAnObjectMadeLand()
   {
      using var database = new AppServerDatabase();
      var folder = Directory.CreateTempSubdirectory().FullName;
      var ini = Path.Combine(AppContext.BaseDirectory, LoodsmanAppServerMainIni.FILE_NAME);
      // There is no include list and only audit.file is excluded, so session and object records
      // are written while file records are not.
      File.WriteAllText(ini, $"[Log]\nSecurityLogEnable=1\nSecurityLogExcludeTags=audit.file\nSecurityLogPath={folder}\n");
      try
      {
         await using (var factory = ProgramSession.Factory(database))
         {
            // The log opens during program start, so by the time the login under s-7 returns,
            // session audit is already on.
            var client = await ProgramSession.LoginAsync(database, factory, "s-7");
            Assert.True(Auditor.IsSessionAuditEnabled);
            // The excluded tag reports as off.
            Assert.False(Auditor.IsTagEnabled(Auditor.FileTag));
            var other = factory.CreateClient();
            other.DefaultRequestHeaders.Add("web-loodsman-session", "s-8");
            // A different session header keeps the failed login apart from session s-7 in the log.
            var wrong = await other.PostAsJsonAsync("api/Auth/login", new { dbName = database.Name, username = "ivanov", password = "wrong" });
            Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
            database.Execute(EditObjectMetadata.Sql);
            (await client.PostAsJsonAsync("api/v2/EditObject/new-object", new { typeName = "Сборка", keyAttribute = "СБ-1", stateName = "" }))
               .EnsureSuccessStatusCode();
         }

         // The host's own run loop fires ApplicationStopped, which may come just after the factory's disposal returns.
         Assert.True(SpinWait.SpinUntil(() => !Auditor.IsSessionAuditEnabled, TimeSpan.FromSeconds(10)));
         // The fresh folder must hold exactly one log file after the run.
         var text = File.ReadAllText(Directory.GetFiles(folder, "SecurityLog_*.xml").Single());
         Assert.Contains("session=\"s-7\"", text);
         Assert.Contains($"<SessionStart db=\"{database.Name}\" user=\"ivanov\" operation=\"IMainSystemConnectionContract.ConnectToDBEx\" successful=\"true\" />", text);
         // The failed sign-in goes through REST and is named after AuthControllerV1.Login, while
         // the successful one went through the service contract's ConnectToDBEx.
         Assert.Contains($"<SessionStart db=\"{database.Name}\" user=\"ivanov\" operation=\"AuthControllerV1.Login\" successful=\"false\" reason=", text);
         Assert.Contains("password=\"***\"", text);
         Assert.Contains("<Object access=\"create\" versionId=", text);
      }
      finally
      {
         File.Delete(ini);
      }
   }
}
