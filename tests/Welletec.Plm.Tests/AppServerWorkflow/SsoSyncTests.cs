/*
 * Checks the SSO sync state through the program's message dispatch. It reads and stores the sync
 * flag and sync version of a test database, and confirms that the RabbitMQ service waits for the
 * server licence. The factory swaps in an IniCod that names the test database. Messages runs in
 * one service scope with a ClientSession named sso-agent.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.AppServices;
using Welletec.Plm.AppServer.SSO.Utils;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class SsoSyncTests
{
   [Fact]
   public void QueueAgentReadsAndStoresTheSyncStateOfItsDatabaseAndWaitsForTheLicence()
   {
      using var database = new AppServerDatabase();
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      using var scope = factory.Services.CreateScope();
      var session = new ClientSession("sso-agent");
      var messages = new Messages(scope.ServiceProvider, session, database.Name);

      // A new test database has sync off and no stored version.
      Assert.False(messages.Dispatch(new IsSyncSSOFromDatabaseQuery(), default));
      Assert.Null(messages.Dispatch(new GetCurrentSyncVersionQuery(), default));
      // Setting SSOSync to 1 in the properties table is what switches the flag on.
      database.Execute("update dt_sso.properties set value = '1' where name = 'SSOSync'");
      Assert.True(messages.Dispatch(new IsSyncSSOFromDatabaseQuery(), default));

      // The version string keeps its milliseconds: .125 becomes 125 ms in the stored DateTime.
      Assert.True(messages.Dispatch(new SaveOrUpdateSyncVersionCommand("2026-03-06T10:00:00.125"), default).IsSuccess);
      Assert.Equal(new DateTime(2026, 3, 6, 10, 0, 0, 125), messages.Dispatch(new GetCurrentSyncVersionQuery(), default));
      // Text that is not a date gives a failed result instead of an exception.
      Assert.True(messages.Dispatch(new SaveOrUpdateSyncVersionCommand("вчера"), default).IsFailure);
      session.Reset();

      // The licence stand-in refuses: messages wait.
      var wait = factory.Services.GetRequiredService<RabbitMQInfrastructureService>().WaitLoadServerLicenseAsync();
      // The test only checks that the wait is still pending after three seconds and never sees it
      // end.
      Assert.False(wait.Wait(TimeSpan.FromSeconds(3)));
   }
}
