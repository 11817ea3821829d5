/*
 * Opens a loopback listener on a free port so that the session's TCP connect succeeds. It checks
 * that PolynomSessionFactory gives back the same session for the same credentials. Once the
 * listener stops, the factory returns null for new credentials and records a connection fault for
 * them.
 */
using System.Net;
using System.Net.Sockets;
using Welletec.Plm.AppServer.Polynom;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> The MDM session pool: sessions kept per connection, failed servers remembered. </summary>
public sealed class PolynomSessionFactoryTests
{
   [Fact]
   public void Sessions_are_kept_and_a_failed_server_is_not_asked_again()
   {
      using var server = new TcpListener(IPAddress.Loopback, 0);
      server.Start();
      var port = ((IPEndPoint)server.LocalEndpoint).Port;
      using var factory = new PolynomSessionFactory();
      var reachable = new PolynomCredentials { LoodsmanDatabaseName = "db1", ConnectionString = $"Server=127.0.0.1:{port}" };

      var session = factory.GetOrCreateSession(reachable);
      Assert.True(session.IsValid());
      Assert.Same(session, factory.GetOrCreateSession(reachable));

      server.Stop();
      // The extra ;x=1 makes a different connection string to the same port, now closed, so the
      // kept session does not serve it.
      var unreachable = new PolynomCredentials { LoodsmanDatabaseName = "db1", ConnectionString = $"Server=127.0.0.1:{port}" + ";x=1" };
      Assert.Null(factory.GetOrCreateSession(unreachable));
      Assert.IsType<PolynomConnectionFaultException>(factory.FindConnectionException(unreachable));
      Assert.Null(factory.FindConnectionException(reachable));
      Assert.Null(factory.GetOrCreateSession(new PolynomCredentials()));
   }
}
