using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerData;

public class DbSessionProviderTests
{
   /// <summary> The COD service holding only passwd.ini with this machine's PostgreSQL login. </summary>
   private sealed class PasswdIniCod : ICodFileManager
   {
      public Task<Stream> GetFileAsync(string fileName, Encoding sourceEncoding = null, Encoding targetEncoding = null)
      {
         var pg = AppServerDataTests.Pg;
         var ini = $"[{pg.Host}:{pg.Port}]\r\nLogin={pg.Username}\r\nPassword={pg.Password}\r\n";
         return Task.FromResult<Stream>(new MemoryStream(Encoding.ASCII.GetBytes(ini)));
      }

      public Task<Stream> GetFileByPathAsync(string relativeFilePath) => throw new FileNotFoundException(relativeFilePath);

      public Task<IEnumerable<FileSystemObject>> GetEntries(string relativeFilePath) => throw new FileNotFoundException(relativeFilePath);
   }

   [Fact]
   public void AuthDbSession_IsTheClientSessionsDatabase_AndFailuresBecomePdmExceptions()
   {
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new PasswdIniCod()) };
      var provider = factory.Services.GetRequiredService<DbSessionProvider>();
      var pg = AppServerDataTests.Pg;
      var session = new ClientSession("client-1") { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, "postgres") };

      using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
         Assert.Equal("postgres", provider.GetAuthDbSession().DatabaseName);
      Assert.Same(provider.GetAuthDbSession(session), provider.GetAuthDbSession(session));

      var missing = new ClientSession("client-2") { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, "no_" + Guid.NewGuid().ToString("N")) };
      var refused = Assert.Throws<PdmException>(() => provider.GetAuthDbSession(missing));
      Assert.Equal(202, refused.ErrorCode);
      Assert.Contains($"[{pg.Host}:{pg.Port}]", refused.Message);
      Assert.Equal(206, Assert.Throws<PdmException>(() => provider.GetAuthDbSession(new ClientSession("client-3"))).ErrorCode);
      session.Reset();
   }
}
