/*
 * Takes DbSessionProvider from the program's container, configured with an empty database list,
 * and checks how it picks and opens the auth session. The session comes either from the ambient
 * ServiceOperationContext or from an explicit ClientSession. One session object is reused per
 * client session, and failures are turned into PdmException codes.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerData;

public class DbSessionProviderTests
{
   [Fact]
   public void AuthDbSession_IsTheClientSessionsDatabase_AndFailuresBecomePdmExceptions()
   {
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(null)) };
      var provider = factory.Services.GetRequiredService<DbSessionProvider>();
      var pg = AppServerDataTests.Pg;
      var session = new ClientSession("client-1") { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, "postgres") };

      using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
         Assert.Equal("postgres", provider.GetAuthDbSession().DatabaseName);
      // Two calls for the same client session return the same object.
      Assert.Same(provider.GetAuthDbSession(session), provider.GetAuthDbSession(session));

      var missing = new ClientSession("client-2") { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, "no_" + Guid.NewGuid().ToString("N")) };
      // A database that does not exist gives code 202, with host:port in the message. A session
      // with no Database set gives 206.
      var refused = Assert.Throws<PdmException>(() => provider.GetAuthDbSession(missing));
      Assert.Equal(202, refused.ErrorCode);
      Assert.Contains($"[{pg.Host}:{pg.Port}]", refused.Message);
      Assert.Equal(206, Assert.Throws<PdmException>(() => provider.GetAuthDbSession(new ClientSession("client-3"))).ErrorCode);
      session.Reset();
   }
}
