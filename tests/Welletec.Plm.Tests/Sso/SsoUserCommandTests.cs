/*
 * Tests for how the SSO messages change a test database. Each test seeds a fresh
 * `AppServerDatabase` with SQL, starts the program with an `IniCod` for that database, and calls
 * `CommandManager.Init()`. It then builds commands from `MessageBodyDto` JSON and passes them to
 * `Messages.Dispatch` as an "sso-agent" session. The results are checked either with direct SQL
 * against the database or through the program's own services, inside a `ServiceOperationContext`.
 * Each session is reset before its scope ends.
 */
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.Utils;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Sso;

public class SsoUserCommandTests
{
   /// <summary>
   /// The SSO id of the role. The first test seeds a group with this `sso_guid`, and the second
   /// test registers the role with it.
   /// </summary>
   private const string Role = "3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b";
   /// <summary>
   /// The SSO id of the user in every test. It is also used on purpose as the id of a unit or role
   /// that does not exist, to get the "не существует" refusals.
   /// </summary>
   private const string User = "9d8c7b6a-5f4e-4d3c-8b2a-1f0e9d8c7b6a";

   [Fact]
   public void UserMessagesAreWrittenToTheOrgStructureWhileItFollowsTheSSOService()
   {
      using var database = new AppServerDatabase();
      // The system profile is what a registered user gets as `profile`. The group carrying `Role`
      // is what lets `AssignRoleToUser` succeed. Setting `SSOSync` to '1' puts the database in
      // synchronisation mode, which the last block of this test relies on.
      database.Execute("insert into md_display.profiles (name, is_system) values ('<Системный>', 1);" +
         $"insert into md_types.groups (name, fullname, sso_guid) values ('Конструкторы', '', '{Role}');" +
         "update dt_sso.properties set value = '1' where name = 'SSOSync'");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      // Called before any `CreateCommand` in every test of this class.
      CommandManager.Init();
      // A 32-byte hash with the bytes 1, 2, …, 32. It is sent base64-encoded as the password and
      // looked for again in `auth_data` below.
      var hash = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();

      using (var scope = factory.Services.CreateScope())
      {
         var session = new ClientSession("sso-agent");
         var messages = new Messages(scope.ServiceProvider, session, database.Name);
         // Wraps a message type and its JSON data in a `MessageBodyDto`, lets `CommandManager`
         // build the command and takes its `Value`.
         ICommand Command(MQEventTypes type, string data) => CommandManager.CreateCommand(new MessageBodyDto { Type = type, Data = data }).Value;

         var register = Command(MQEventTypes.RegisterUser, $$"""
            { "id": "{{User}}", "login": "sidorov", "password": "{{Convert.ToBase64String(hash)}}", "firstName": "Иван",
              "lastName": "Сидоров", "status": 0, "isExternal": false, "email": "sidorov@example.org" }
            """);
         // The user is created from the message. The database fills in `fullname`, `sso_guid`,
         // `auth_data` and the system profile, as checked below.
         Assert.True(messages.Dispatch(register, default).IsSuccess);
         // A message keeps the directories the user was given in the database.
         database.Execute(@"update md_types.users set workdir = 'D:\work\sidorov' where name = 'sidorov'");
         Assert.True(messages.Dispatch(Command(MQEventTypes.AssignRoleToUser, $$"""{ "roleId": "{{Role}}", "userId": "{{User}}" }"""), default).IsSuccess);
         // A second user of that login is refused, as is a role the database does not have.
         Assert.EndsWith("уже существует", messages.Dispatch(register, default).Error);
         // Here `roleId` carries the user's id, which matches no group, so the role is refused.
         Assert.EndsWith("не существует", messages.Dispatch(Command(MQEventTypes.AssignRoleToUser,
            $$"""{ "roleId": "{{User}}", "userId": "{{User}}" }"""), default).Error);
         session.Reset();
      }

      // Reads the result straight from the test database. It takes the shared PostgreSQL
      // connection string and replaces only its `Database` with this test's database name.
      using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = database.Name }.ConnectionString))
      {
         connection.Open();
         // The subquery counts the user's group memberships, which should be the one role assigned
         // above.
         using var command = new NpgsqlCommand("select u.fullname, u.sso_guid, u.auth_data, u.profile, " +
            "(select count(*) from md_types.group_users gu where gu.id_user = u.id), u.workdir from md_types.users u where u.name = 'sidorov'", connection);
         using var row = command.ExecuteReader();
         Assert.True(row.Read());
         // The full name is built as last name, space, first name: "Сидоров" + " " + "Иван".
         Assert.Equal("Сидоров Иван", row.GetString(0));
         Assert.Equal(User, row.GetString(1));
         // The stored `auth_data` must be 4 + 32 + 22 = 58 bytes long, with the password hash
         // sitting right after the first 4 bytes.
         Assert.Equal(hash, ((byte[])row[2]).Skip(4).SkipLast(22));
         Assert.Equal("<Системный>", row.GetString(3));
         // `count(*)` comes back from PostgreSQL as a bigint, so it is read as `Int64`.
         Assert.Equal(1L, row.GetInt64(4));
         Assert.Equal(@"D:\work\sidorov", row.GetString(5));
      }

      // Outside the synchronisation the org structure refuses changes while the database follows the SSO service.
      using (var scope = factory.Services.CreateScope())
      {
         var pg = AppServerDataTests.Pg;
         // Unlike the "sso-agent" session, this client session carries the database connection.
         // Entering the `ServiceOperationContext` below makes it the session of the service call.
         var session = new ClientSession("client") { Database = new Welletec.Plm.Common.PostgreSqlConnectionInfo(pg.Host, pg.Port, database.Name) };
         using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
         {
            // `NewGroup` is refused with an `InvalidOperationException` because `SSOSync` is '1'.
            var refused = Assert.Throws<InvalidOperationException>(() => scope.ServiceProvider.GetRequiredService<IOrgStructureContract>().NewGroup("Технологи", "", false));
            Assert.Contains("режиме синхронизации с ОСА", refused.Message);
         }
         session.Reset();
      }
   }

   [Fact]
   public void OrgStructureMessagesBuildTheUnitsPostsAndTheirRoles()
   {
      // SSO ids for the unit and the post.
      const string Unit = "11111111-2222-4333-8444-555555555555", Post = "66666666-7777-4888-9999-aaaaaaaaaaaa";
      using var database = new AppServerDatabase();
      // No group is seeded here, so the role has to come from the `RegisterRole` message.
      database.Execute("insert into md_display.profiles (name, is_system) values ('<Системный>', 1);" +
         "update dt_sso.properties set value = '1' where name = 'SSOSync'");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      CommandManager.Init();
      using var scope = factory.Services.CreateScope();
      var session = new ClientSession("sso-agent");
      var messages = new Messages(scope.ServiceProvider, session, database.Name);
      // Same as the helper in the first test, but it dispatches at once and returns the `Result`.
      CSharpFunctionalExtensions.Result Dispatch(MQEventTypes type, string data) =>
         messages.Dispatch(CommandManager.CreateCommand(new MessageBodyDto { Type = type, Data = data }).Value, default);

      Assert.True(Dispatch(MQEventTypes.RegisterRole, $$"""{ "id": "{{Role}}", "name": "Конструкторы" }""").IsSuccess);
      Assert.True(Dispatch(MQEventTypes.RegisterUnit, $$"""{ "id": "{{Unit}}", "name": "Отдел главного конструктора" }""").IsSuccess);
      // A post of a unit the database does not have is refused.
      Assert.EndsWith("не существует", Dispatch(MQEventTypes.RegisterPost, $$"""{ "id": "{{Post}}", "name": "Инженер", "orgUnitId": "{{User}}" }""").Error);
      // The two flags come back as 1 in `PostIsManager` and `PostCanHaveDeputies` below.
      Assert.True(Dispatch(MQEventTypes.RegisterPost,
         $$"""{ "id": "{{Post}}", "name": "Главный конструктор", "orgUnitId": "{{Unit}}", "isManagerial": true, "canHaveDeputies": true }""").IsSuccess);
      Assert.True(Dispatch(MQEventTypes.AssignRoleToPost, $$"""{ "roleId": "{{Role}}", "postId": "{{Post}}" }""").IsSuccess);
      // The post's additional data is taken (the org structure keeps none of it).
      Assert.True(Dispatch(MQEventTypes.UpdatePostAdditionalData, $$"""{ "id": "{{Post}}", "attributes": [] }""").IsSuccess);
      // A user taken off his main post, or whose main post is abolished, is still synchronised.
      Assert.True(Dispatch(MQEventTypes.RegisterUser, $$"""{ "id": "{{User}}", "login": "sidorov", "lastName": "Сидоров", "status": 0 }""").IsSuccess);
      var userPost = $$"""{ "postId": "{{Post}}", "userId": "{{User}}" }""";
      Assert.True(Dispatch(MQEventTypes.AssignPostToUser, userPost).IsSuccess);
      Assert.True(Dispatch(MQEventTypes.SetMainPostToUser, userPost).IsSuccess);
      Assert.True(Dispatch(MQEventTypes.CancelPostFromUser, userPost).IsSuccess);
      Assert.True(Dispatch(MQEventTypes.AssignPostToUser, userPost).IsSuccess);
      Assert.True(Dispatch(MQEventTypes.SetMainPostToUser, userPost).IsSuccess);

      using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
      {
         var unitOfWork = scope.ServiceProvider.GetRequiredService<UnitOfWork>();
         var unit = Assert.Single(unitOfWork.Units);
         var post = Assert.Single(unitOfWork.Posts);
         // A unit from the SSO service is stored with type 3 and parent 0, because it has no
         // parent unit.
         Assert.Equal((3, 0), (unit.Type, unit.DepartmentParentId));
         Assert.Equal((unit.Id, 1, 1), (post.DepartmentParentId, post.PostIsManager, post.PostCanHaveDeputies));
         // The check refuses the post because it is synchronised. The refusal message includes the
         // post's database id.
         Assert.Equal("Должность с Id = " + post.Id + " синхронизирована с ОСА",
            scope.ServiceProvider.GetRequiredService<IAccessSSOPost>().CheckDoNotSyncSSOByPost(post.Id).Error);
         // Mode 1 of `GetActorRoles` lists the roles of the post, and the only one is the role
         // assigned by `AssignRoleToPost`.
         Assert.Equal("Конструкторы", Assert.Single(scope.ServiceProvider.GetRequiredService<IOrgStructureContract>()
            .GetActorRoles(post.Id, 1).ReadToEnumerable<Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO.RoleDaoFromUser>()).Name);
      }
      // Abolishing the post that is still the user's main post, and then changing the user's
      // status, both succeed.
      Assert.True(Dispatch(MQEventTypes.AbolitionPost, $$"""{ "id": "{{Post}}" }""").IsSuccess);
      Assert.True(Dispatch(MQEventTypes.UpdateUserStatus, $$"""{ "id": "{{User}}", "status": 1 }""").IsSuccess);
      session.Reset();
   }

   [Fact]
   public void ForcedSyncMakesTheSSOServicesStructureTheDatabases()
   {
      const string Head = "a0000000-0000-4000-8000-000000000001", Sub = "a0000000-0000-4000-8000-000000000002",
         Post = "a0000000-0000-4000-8000-000000000003", Gone = "a0000000-0000-4000-8000-000000000004";
      using var database = new AppServerDatabase();
      // `SSOSync` is not set here. The seeded unit carries the `Gone` id, which the sync data
      // below does not mention.
      database.Execute("insert into md_display.profiles (name, is_system) values ('<Системный>', 1);" +
         $"insert into md_types.org_units (id_parent, type, name, sso_guid) values (0, 3, 'Упразднённый отдел', '{Gone}')");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      CommandManager.Init();
      using var scope = factory.Services.CreateScope();
      var session = new ClientSession("sso-agent");
      var messages = new Messages(scope.ServiceProvider, session, database.Name);

      // The sub-unit comes before its parent in the data; the unit of the SSO service that the data no longer name goes.
      var sync = CommandManager.CreateCommand(new MessageBodyDto { Type = MQEventTypes.ForcedSyncAllDataFromSSO, Data = $$"""
         { "roles": [ { "id": "{{Role}}", "name": "Конструкторы" } ],
           "units": [ { "id": "{{Sub}}", "name": "Бюро", "parentId": "{{Head}}" }, { "id": "{{Head}}", "name": "Отдел" } ],
           "posts": [ { "id": "{{Post}}", "name": "Инженер", "orgUnitId": "{{Sub}}", "roles": [ "{{Role}}" ] } ],
           "users": [ { "id": "{{User}}", "login": "sidorov", "lastName": "Сидоров", "status": 0, "posts": [ "{{Post}}" ], "roles": [ "{{Role}}" ],
                        "attributes": [ { "name": "Адрес Skype", "value": "sidorov.kb" } ] } ] }
         """ }).Value;
      // The same command is dispatched twice. The `Single` checks below show that repeating it
      // adds no second post or user.
      Assert.True(messages.Dispatch(sync, default).IsSuccess);
      Assert.True(messages.Dispatch(sync, default).IsSuccess);

      using (ServiceOperationContext.Enter(new ServiceOperationContext(session)))
      {
         var unitOfWork = scope.ServiceProvider.GetRequiredService<UnitOfWork>();
         var units = unitOfWork.Units;
         // Exactly these two units are left, head first and then sub-unit, so the seeded unit is
         // gone.
         Assert.Equal(["Отдел", "Бюро"], units.Select(x => x.Name));
         // The sub-unit is linked to the head's database id, even though it came first in the
         // data.
         Assert.Equal(units[0].Id, units[1].DepartmentParentId);
         Assert.Equal(units[1].Id, Assert.Single(unitOfWork.Posts).DepartmentParentId);
         var user = Assert.Single(unitOfWork.Users);
         // With no first name, the full name is the last name alone. The "Адрес Skype" attribute
         // ends up in `Skype`.
         Assert.Equal(("Сидоров", "sidorov.kb"), (user.FullName, user.Skype));
      }
      session.Reset();
   }

   [Fact]
   public void SystemUserIsNotRenamed()
   {
      using var database = new AppServerDatabase();
      // Seeds user 12 "SUPR_OWNER", linked by `sso_guid` to `User`, with the system profile (the
      // only row of `profiles`) as its profile.
      database.Execute("insert into md_display.profiles (name, is_system) values ('<Системный>', 1);" +
         $"insert into md_types.users (id, id_actor, name, fullname, sso_guid, profile_id, profile) select 12, 12, 'SUPR_OWNER', '', '{User}', id, name from md_display.profiles;" +
         "update dt_sso.properties set value = '1' where name = 'SSOSync'");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      CommandManager.Init();
      using var scope = factory.Services.CreateScope();
      var session = new ClientSession("sso-agent");
      var messages = new Messages(scope.ServiceProvider, session, database.Name);

      // Tries to change the login of that user through an `UpdateUserData` message.
      var rename = messages.Dispatch(CommandManager.CreateCommand(new MessageBodyDto { Type = MQEventTypes.UpdateUserData,
         Data = $$"""{ "id": "{{User}}", "login": "owner", "status": 0 }""" }).Value, default);
      // The session is reset before the result is checked.
      session.Reset();

      Assert.StartsWith("Нельзя изменить данные для системного пользователя", rename.Error);
   }
}
