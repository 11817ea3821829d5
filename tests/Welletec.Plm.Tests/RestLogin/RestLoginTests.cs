/*
 * Logs in through api/Auth and then reads the session back: the current user, the department tree,
 * a profile setting and two metadata lists. The constructor seeds ivanov with a password hash and
 * builds the program factory. Each test uses its own session header value. A second client sending
 * the same value is expected to see the logged-in user.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.RestLogin;

/// <summary>
/// The REST login (api/Auth, AuthControllerV1) through the program, into a database made from
/// 003_WelletecPlmAppServer/Database: the session it answers reads the logged-in user (MetaDataSystem).
/// </summary>
public sealed class RestLoginTests : IClassFixture<AppServerDatabase>, IDisposable
{
   private readonly AppServerDatabase _db;
   private readonly AppServerFactory _factory;

   public RestLoginTests(AppServerDatabase db)
   {
      _db = db;
      // The hash of secret is stored as a bytea hex literal. on conflict keeps the row from an
      // earlier test, because the constructor runs for every test on the shared class database.
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      db.Execute("insert into md_types.users (name, fullname, profile, profile_id, userdir, auth_data) values " +
         $"('ivanov', 'Ivan Ivanov', 'Designer', 7, '/home/ivanov', '\\x{hash}') on conflict (name) do nothing");
      _factory = ProgramSession.Factory(db);
   }

   /// <summary>
   /// Every request from this client carries the given session name in the session header.
   /// </summary>
   private HttpClient Client(string session)
   {
      var client = _factory.CreateClient();
      client.DefaultRequestHeaders.Add("web-loodsman-session", session);
      return client;
   }

   [Fact]
   public async Task Login_AnswersTheSessionWhoseCurrentUserIsTheLoggedInOne()
   {
      var client = Client("rest-login-1");

      var response = await client.PostAsJsonAsync("api/Auth/login", new { dbName = _db.Name, username = "ivanov", password = "secret" });

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      var session = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
      // The login answers with the session id that the header supplied.
      Assert.Equal("rest-login-1", session.GetProperty("sessionId").GetString());
      Assert.Equal(_db.Name, session.GetProperty("dbName").GetString());
      // A fresh client carrying only the same header is expected to see ivanov, so the login is
      // tied to the header value rather than to the first client.
      var user = JsonDocument.Parse(await Client(session.GetProperty("sessionId").GetString()).GetStringAsync("api/Auth/current-user")).RootElement;
      Assert.Equal(session.GetProperty("userId").GetInt32(), user.GetProperty("id").GetInt32());
      Assert.Equal("ivanov", user.GetProperty("username").GetString());
      Assert.Equal("Ivan Ivanov", user.GetProperty("fullname").GetString());
      Assert.Equal("/home/ivanov", user.GetProperty("userDir").GetString());
      Assert.Equal(_db.Name, user.GetProperty("dbName").GetString());
      Assert.Equal(JsonValueKind.Array, JsonDocument.Parse(await client.GetStringAsync("api/Auth/department-tree")).RootElement.ValueKind);
      var settings = await client.GetAsync("api/DisplayOptions/get-profile-meta-file-content?key=grid");
      // profile_id 7 has no settings file, so a 404 naming 7 is expected.
      Assert.Equal(HttpStatusCode.NotFound, settings.StatusCode);
      Assert.Contains("\"7\" не существует", await settings.Content.ReadAsStringAsync());
   }

   [Fact]
   public async Task Login_RefusesAWrongPassword()
   {
      var client = Client("rest-login-2");

      var response = await client.PostAsJsonAsync("api/Auth/login", new { dbName = _db.Name, username = "ivanov", password = "wrong" });

      Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
      Assert.Contains("неверное имя пользователя или пароль", await response.Content.ReadAsStringAsync());
      // The failed login leaves the session with no current user, which is answered as 204.
      Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("api/Auth/current-user")).StatusCode);
   }

   [Fact]
   public async Task MetaData_GivesTheAttributesOfAModeAndTheUserGroupsToTheLoggedInSession()
   {
      // One plain and one system attribute are added, and mode 2 is expected to list only the
      // system one, Author.
      _db.Execute("insert into md_types.attributes (name, is_system, alias) values ('Mass', false, 'm'), ('Author', true, 'a') on conflict (name) do nothing;" +
         "insert into md_types.groups (name, is_admin) values ('Admins', true) on conflict (name) do nothing");
      var client = Client("rest-login-3");
      (await client.PostAsJsonAsync("api/Auth/login", new { dbName = _db.Name, username = "ivanov", password = "secret" })).EnsureSuccessStatusCode();

      var system = JsonDocument.Parse(await client.GetStringAsync("api/v3/MetaData/get-attribute-list-2?mode=2")).RootElement;
      var groups = JsonDocument.Parse(await client.GetStringAsync("api/MetaData/get-user-group-list")).RootElement;

      var author = Assert.Single(system.EnumerateArray());
      Assert.Equal("Author", author.GetProperty("name").GetString());
      Assert.Equal("a", author.GetProperty("alias").GetString());
      // is_admin comes back as the integer 1.
      Assert.Equal(1, Assert.Single(groups.EnumerateArray(), g => g.GetProperty("name").GetString() == "Admins").GetProperty("isAdmin").GetInt32());
   }

   public void Dispose() => _factory.Dispose();
}
