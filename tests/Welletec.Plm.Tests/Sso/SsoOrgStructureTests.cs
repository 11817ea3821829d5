/*
 * Tests the SSO parts against a fresh database built by OrgStructure. The checks covered are those
 * that refuse changes to users, roles, units and posts carrying an SSO guid, and to a database or
 * app server in sync mode. The file also covers the migration package built from the org
 * structure, the unit comparer and the HTTP routes. The service tests build an AppServerFactory
 * with an IniCod for the database, open a scope and then enter a ServiceOperationContext before
 * resolving any service. Each test disposes everything through using.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.Units;
using Welletec.Plm.AppServer.SSO.Migration;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Sso;

public class SsoOrgStructureTests
{
   /// <summary>
   /// One guid marks the synced user, role and unit alike; the migration turns it into the user's
   /// Id.
   /// </summary>
   private const string Synced = "3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b";

   /// <summary> The org structure: a synced user, role and unit; a post (with a deputy post) that is not. </summary>
   private static AppServerDatabase OrgStructure()
   {
      // Each call creates a new database, so tests share no rows.
      var database = new AppServerDatabase();
      // A fixed four-byte hex prefix followed by the bytes 1 through 32, each as two hex digits.
      // It is stored as a bytea literal, and the migration is expected to give back just the 32
      // bytes.
      var hash = "03000000" + string.Concat(Enumerable.Range(1, 32).Select(i => i.ToString("x2")));
      // User 10 is synced, with main position 3 and positions 2 and 3. User 11 has an empty guid
      // and no password. Unit 1 has type 2; rows 2 and 3 have type 1 under it, and row 2 has
      // leader 1. Position 2 belongs to group 1, and repl_positions makes 3 the deputy of 2.
      database.Execute(
         $"insert into md_types.users (id, id_actor, name, fullname, sso_guid, auth_data, mainposition_id) values " +
         $"(10, 10, 'petrov', 'Петров П.', '{Synced}', '\\x{hash}', 3), (11, 11, 'smirnov', null, '', null, null), " +
         $"(12, 12, 'SUPR_OWNER', null, '', null, null);" +
         $"insert into md_types.groups (id, name, fullname, sso_guid) values (1, 'Конструкторы', 'Отдел конструкторов', '{Synced}');" +
         $"insert into md_types.org_units (id, id_parent, type, name, sso_guid, leader) values " +
         $"(1, 0, 2, 'Отдел', '{Synced}', null), (2, 1, 1, 'Начальник', null, 1), (3, 1, 1, 'Инженер', null, 0);" +
         "insert into md_types.position_users (id_position, id_user) values (2, 10), (3, 10);" +
         "insert into md_types.position_groups values (2, 1); insert into md_types.repl_positions values (2, 3);" +
         "insert into md_types.group_users values (1, 10);");
      return database;
   }

   /// <summary>
   /// The session's database points at the test PostgreSQL host and this database's name. The
   /// returned disposable must stay alive while services run, which the callers' using var ensures.
   /// </summary>
   private static IDisposable Enter(AppServerDatabase database)
   {
      var pg = AppServerDataTests.Pg;
      var session = new ClientSession("sso") { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, database.Name) };
      return ServiceOperationContext.Enter(new ServiceOperationContext(session));
   }

   [Fact]
   public void AccessSSOChecksRefuseChangesOfWhatTheSSOServiceOwns()
   {
      using var database = OrgStructure();
      // The IniCod singleton lets the server's services resolve this database by its name.
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      using var scope = factory.Services.CreateScope();
      using var context = Enter(database);
      var sp = scope.ServiceProvider;

      var users = sp.GetRequiredService<IAccessSSOUser>();
      // Looked up by login, the synced user is refused with a message naming the login. User 11 by
      // id passes because his guid is empty, and unknown id 99 gets an error ending in "does not
      // exist".
      Assert.Equal("Пользователь с Login = petrov синхронизирован с ОСА", users.CheckDoNotSyncSSOByUser("petrov").Error);
      Assert.True(users.CheckDoNotSyncSSOByUser(11).IsSuccess);
      Assert.EndsWith("не существует", users.CheckDoNotSyncSSOByUser(99).Error);
      Assert.True(sp.GetRequiredService<IAccessSSORole>().CheckDoNotSyncSSOByRole("Конструкторы").IsFailure);
      // Units and posts are one tree, told apart by type.
      Assert.EndsWith("синхронизировано с ОСА", sp.GetRequiredService<IAccessSSOUnit>().CheckDoNotSyncSSOByParentUnit(1).Error);
      // Row 1 exists but has the unit type, so the post check treats it as missing. Row 2 has the
      // post type and no guid, so it passes.
      Assert.EndsWith("не существует", sp.GetRequiredService<IAccessSSOPost>().CheckDoNotSyncSSOByPost(1).Error);
      Assert.True(sp.GetRequiredService<IAccessSSOPost>().CheckDoNotSyncSSOByPost(2).IsSuccess);

      var main = sp.GetRequiredService<IMainAccessSSO>();
      Assert.True(main.CheckDoNotSyncSSOByDatabase().IsSuccess);
      Assert.True(main.CheckDoNotSyncSSOByAppServer().IsSuccess);
      // The fresh database already holds an SSOSync row. Setting it to '1' makes the database
      // check fail.
      database.Execute("update dt_sso.properties set value = '1' where name = 'SSOSync'");
      Assert.EndsWith("находится в режиме синхронизации с ОСА", main.CheckDoNotSyncSSOByDatabase().Error);
   }

   [Fact]
   public void MigrationPackageHoldsTheOrgStructureLinkedByDatabaseIds()
   {
      using var database = OrgStructure();
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      using var scope = factory.Services.CreateScope();
      using var context = Enter(database);

      // GenerateMigration reads through the context entered above.
      var migration = scope.ServiceProvider.GetRequiredService<ISSOMigrationService>().GenerateMigration();

      // The system administrator stays out; a tagged password hash gives its 32 bytes, a user without one nothing.
      Assert.Equal(["petrov", "smirnov"], migration.Users.Select(x => x.Login));
      // Users come back in the seeded order, user 10 before user 11.
      var petrov = migration.Users[0];
      Assert.Equal(Guid.Parse(Synced), petrov.Id);
      // The Password is the base64 of the 32 bytes after the four-byte prefix.
      Assert.Equal(Enumerable.Range(1, 32).Select(i => (byte)i), Convert.FromBase64String(petrov.Password));
      Assert.Equal("", migration.Users[1].Password);
      // An empty sso_guid becomes Guid.Empty.
      Assert.Equal(Guid.Empty, migration.Users[1].Id);
      // The main post comes first.
      Assert.Equal(["3", "2"], petrov.PostsIds);
      // RolesIds comes from group_users, where user 10 is in group 1.
      Assert.Equal(["1"], petrov.RolesIds);
      Assert.Equal("", petrov.Photo);

      // Only the type-2 row is a unit. Its parent id 0 becomes an empty ExternalParentId.
      var unit = Assert.Single(migration.Units);
      Assert.Equal("", unit.ExternalParentId);
      // The post takes its unit from id_parent 1, IsManagerial from leader 1, its roles from
      // position_groups and its deputies from repl_positions.
      var chief = migration.Posts.Single(x => x.Name == "Начальник");
      Assert.Equal("1", chief.ExternalOrgUnitId);
      Assert.True(chief.IsManagerial);
      Assert.Equal(["1"], chief.RolesIds);
      Assert.Equal(["3"], chief.DeputiesPostsIds);
   }

   [Fact]
   public void UnitsCompareByNameTrimmedAndTheOtherFieldsExactly()
   {
      // Name is compared after trimming, DepartmentParentId and Code exactly, and Id not at all:
      // the second unit differs by Id 7 and still equals the first. The hash follows the trimmed
      // name.
      var comparer = new UnitDaoComparer();
      var unit = new UnitOrPostDao { Name = "Отдел ", DepartmentParentId = 1, Code = "ОГК" };

      Assert.True(comparer.Equals(unit, new UnitOrPostDao { Name = " Отдел", DepartmentParentId = 1, Code = "ОГК", Id = 7 }));
      Assert.Equal(comparer.GetHashCode(unit), comparer.GetHashCode(new UnitOrPostDao { Name = "Отдел", DepartmentParentId = 1, Code = "ОГК" }));
      Assert.False(comparer.Equals(unit, new UnitOrPostDao { Name = "Отдел", DepartmentParentId = 1, Code = "ОГК " }));
      Assert.False(comparer.Equals(unit, new UnitOrPostDao { Name = "Отдел", DepartmentParentId = 2, Code = "ОГК" }));
      // A missing description is an empty one.
      Assert.True(comparer.Equals(new UnitOrPostDao { Description = "" }, new UnitOrPostDao()));
      Assert.False(comparer.Equals(unit, null));
   }

   [Fact]
   public async Task SSORoutesGiveTheMigrationPackageAndReportAMissingServiceAddress()
   {
      using var database = OrgStructure();
      // This test runs the program's real HTTP host, logged in with session "sso-client".
      using var factory = ProgramSession.Factory(database);
      using var client = await ProgramSession.LoginAsync(database, factory, "sso-client");

      var package = await client.GetAsync("/api/SSO/generate-sso-migration");
      // The file name is only checked to begin with this fixed prefix.
      Assert.StartsWith("AD4BD2291559433DBC593ED93AA68CE3-CAS-Synchronization-Loodsman-", package.Content.Headers.ContentDisposition.FileName);
      var json = System.Text.Json.JsonDocument.Parse(await package.Content.ReadAsStringAsync()).RootElement;
      Assert.Contains(json.GetProperty("users").EnumerateArray(), x => x.GetProperty("login").GetString() == "petrov");
      Assert.Equal("Начальник", json.GetProperty("posts")[0].GetProperty("name").GetString());
      // The DeputiesPostsIds of the chief post are serialized under "deputies".
      Assert.Equal(["3"], json.GetProperty("posts")[0].GetProperty("deputies").EnumerateArray().Select(x => x.GetString()));

      // The test host names no SSO service.
      var url = await client.GetAsync("/api/SSO/get-sso-service-url");
      // The route answers 404 with a body that names the missing SSO_SERVICE_URL setting.
      Assert.Equal(System.Net.HttpStatusCode.NotFound, url.StatusCode);
      Assert.Contains("SSO_SERVICE_URL", await url.Content.ReadAsStringAsync());
   }
}
