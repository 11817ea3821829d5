using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;

namespace Welletec.Plm.Tests.WorkflowSystems;

/// <summary>
/// The program on a database of its own, and a call scope of a client session connected to that database, as a
/// request of that session has it.
/// </summary>
public sealed class WorkflowSystemsFixture : IDisposable
{
   public AppServerDatabase Database { get; } = new();
   private readonly AppServerFactory _factory;

   public WorkflowSystemsFixture() =>
      _factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(Database.Name)) };

   /// <summary> Runs the call with the program's services of one scope, in a session of the given user. </summary>
   public T Call<T>(int userId, Func<IServiceProvider, T> call)
   {
      using var scope = _factory.Services.CreateScope();
      var pg = AppServerDataTests.Pg;
      var session = new ClientSession("wf-" + Guid.NewGuid().ToString("N"))
      {
         Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, Database.Name),
         UserCredential = new DbUserCredential { UserId = userId, Username = "user" + userId }
      };
      try
      {
         using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
            return call(scope.ServiceProvider);
      }
      finally
      {
         session.DbSession?.Dispose();
      }
   }

   public void Dispose()
   {
      _factory.Dispose();
      Database.Dispose();
   }
}
