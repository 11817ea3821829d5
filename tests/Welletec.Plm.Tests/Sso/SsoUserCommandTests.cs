using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.Utils;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Sso;

public class SsoUserCommandTests
{
   private const string Role = "3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b";
   private const string User = "9d8c7b6a-5f4e-4d3c-8b2a-1f0e9d8c7b6a";

   [Fact]
   public void UserMessagesAreWrittenToTheOrgStructureWhileItFollowsTheSSOService()
   {
      using var database = new AppServerDatabase();
      database.Execute("insert into md_display.profiles (name, is_system) values ('<Системный>', 1);" +
         $"insert into md_types.groups (name, fullname, sso_guid) values ('Конструкторы', '', '{Role}');" +
         "update dt_sso.properties set value = '1' where name = 'SSOSync'");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      CommandManager.Init();
      var hash = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();

      using (var scope = factory.Services.CreateScope())
      {
         var session = new ClientSession("sso-agent");
         var messages = new Messages(scope.ServiceProvider, session, database.Name);
         ICommand Command(MQEventTypes type, string data) => CommandManager.CreateCommand(new MessageBodyDto { Type = type, Data = data }).Value;

         var register = Command(MQEventTypes.RegisterUser, $$"""
            { "id": "{{User}}", "login": "sidorov", "password": "{{Convert.ToBase64String(hash)}}", "firstName": "Иван",
              "lastName": "Сидоров", "status": 0, "isExternal": false, "email": "sidorov@example.org" }
            """);
         Assert.True(messages.Dispatch(register, default).IsSuccess);
         Assert.True(messages.Dispatch(Command(MQEventTypes.AssignRoleToUser, $$"""{ "roleId": "{{Role}}", "userId": "{{User}}" }"""), default).IsSuccess);
         // A second user of that login is refused, as is a role the database does not have.
         Assert.EndsWith("уже существует", messages.Dispatch(register, default).Error);
         Assert.EndsWith("не существует", messages.Dispatch(Command(MQEventTypes.AssignRoleToUser,
            $$"""{ "roleId": "{{User}}", "userId": "{{User}}" }"""), default).Error);
         session.Reset();
      }

      using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = database.Name }.ConnectionString))
      {
         connection.Open();
         using var command = new NpgsqlCommand("select u.fullname, u.sso_guid, u.auth_data, u.profile, " +
            "(select count(*) from md_types.group_users gu where gu.id_user = u.id) from md_types.users u where u.name = 'sidorov'", connection);
         using var row = command.ExecuteReader();
         Assert.True(row.Read());
         Assert.Equal("Сидоров Иван", row.GetString(0));
         Assert.Equal(User, row.GetString(1));
         Assert.Equal(hash, ((byte[])row[2]).Skip(4).SkipLast(22));
         Assert.Equal("<Системный>", row.GetString(3));
         Assert.Equal(1L, row.GetInt64(4));
      }

      // Outside the synchronisation the org structure refuses changes while the database follows the SSO service.
      using (var scope = factory.Services.CreateScope())
      {
         var pg = AppServerDataTests.Pg;
         var session = new ClientSession("client") { Database = new Welletec.Plm.Common.PostgreSqlConnectionInfo(pg.Host, pg.Port, database.Name) };
         using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
         {
            var refused = Assert.Throws<InvalidOperationException>(() => scope.ServiceProvider.GetRequiredService<IOrgStructureContract>().NewGroup("Технологи", "", false));
            Assert.Contains("режиме синхронизации с ОСА", refused.Message);
         }
         session.Reset();
      }
   }
}
