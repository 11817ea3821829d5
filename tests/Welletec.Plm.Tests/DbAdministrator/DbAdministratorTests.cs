/*
 * Logs a client into the program for each test and calls the database administrator endpoints over
 * HTTP, after seeding rows straight into the shared AppServerDatabase. The file-link, activity,
 * journal and backup tests run with administrator rights and check what the program reports back.
 * The last test runs without those rights and expects a refusal.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.DbAdministrator;

/// <summary> api/v2/DbAdministrator (MainSystem/DbAdministratorSystem) of the program, logged in as an administrator. </summary>
public sealed class DbAdministratorTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
   private const string Api = "api/v2/DbAdministrator/";

   /// <summary>
   /// ErrorCode is the per-file result of the link cleanup.
   /// </summary>
   private record Outcome(int Id, string Description, int ErrorCode);

   private record Cleanup(Outcome[] Files);

   private record Activity(int IdUser, string Name, string Host, Guid SessionId);

   private record Entry(string UserName, int OperationCode, string Object, string Comment);

   private record FullStatus(int Status, int Database, string DatabaseErrorMessage);

   private async Task<HttpClient> AdminAsync(AppServerFactory factory, string session)
   {
      var client = await ProgramSession.LoginAsync(db, factory, session);
      // The flag is set after the login on ivanov, the user the session is expected to belong to.
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      return client;
   }

   [Fact]
   public async Task Broken_links_of_the_file_store_go_and_files_with_content_stay()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-links");
      // Version 9101 carries file 9101 with no content and file 9102 with one byte of content.
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (9101, 'Деталь', 'Д-1', '1');" +
         "insert into dt_objects.files (id, id_version, name, path, content) values (9101, 9101, 'a.txt', '', null), (9102, 9101, 'b.txt', '', '\\x01')");

      var response = await client.PostAsJsonAsync($"{Api}cleanup-file-links", new
      {
         storageId = Guid.Empty,
         files = new[] { new { id = 9101, description = "a", contentType = 0 }, new { id = 9102, description = "b", contentType = 0 }, new { id = 9199, description = "c", contentType = 0 } }
      });

      var result = await response.Content.ReadFromJsonAsync<Cleanup>(Json);
      // Expected codes are 0 for the empty file, 2 for the file with content and 1 for id 9199,
      // which has no row.
      Assert.Equal([new(9101, "a", 0), new(9102, "b", 2), new(9199, "c", 1)], result.Files);
      // A storage id other than Guid.Empty is refused with 500 even with no files.
      Assert.Equal(HttpStatusCode.InternalServerError, (await client.PostAsJsonAsync($"{Api}cleanup-file-links", new { storageId = Guid.NewGuid(), files = Array.Empty<object>() })).StatusCode);
   }

   [Fact]
   public async Task The_sessions_of_the_database_are_listed_and_a_killed_one_is_no_longer_held()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-admin");
      // Petrov's auth data is the hex of the hash of "pw", written as a bytea literal, so the SOAP
      // login with that password can pass.
      var hash = Convert.ToHexString(Welletec.Plm.AppServer.Authentication.PasswordHash.CreateFromPassword("pw").ComputeHash());
      db.Execute($"insert into md_types.users (name, status, auth_data) values ('petrov', 0, '\\x{hash}') on conflict do nothing");
      var petrov = factory.CreateClient();
      // A second session header value keeps petrov's session apart from the administrator's.
      petrov.DefaultRequestHeaders.Add("web-loodsman-session", "dba-other");
      await ProgramSession.SoapAsync(petrov, "IMainSystemConnectionContract", "ConnectToDBEx", ("stDBName", db.Name), ("stUser", "petrov"), ("stPassword", "pw"));

      var sessions = await client.GetFromJsonAsync<Activity[]>($"{Api}get-activity", Json);
      Assert.Equal(["ivanov", "petrov"], sessions.Select(x => x.Name).Order());

      var other = sessions.Single(x => x.Name == "petrov").SessionId;
      (await client.PostAsJsonAsync($"{Api}kill-sessions", new { sessionIds = new[] { other.ToString(), "not-a-guid" } })).EnsureSuccessStatusCode();
      // "not-a-guid" was sent beside petrov's id and the request still succeeded; afterwards only
      // ivanov's session is listed.
      Assert.Equal("ivanov", Assert.Single(await client.GetFromJsonAsync<Activity[]>($"{Api}get-activity", Json)).Name);
   }

   [Fact]
   public async Task The_journal_is_filtered_by_object_mask_user_and_operation()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-journal");
      // set_config with false keeps the current user id for the rest of that connection, so both
      // prwritelog calls are recorded as ivanov's.
      db.Execute("select set_config('dt_id.lv_current_uid', (select id::text from md_types.users where name = 'ivanov'), false);" +
         "select dt_journal.prwritelog('Деталь Д-1', 'создан', 1::smallint, 0); select dt_journal.prwritelog('Сборка С-2', 'удалён', 2::smallint, 0)");
      Task<Entry[]> Journal(string query) => client.GetFromJsonAsync<Entry[]>($"{Api}get-journal?{query}", Json);

      Assert.Equal(2, (await Journal("objectMask=*&users=ivanov&actions=1,2")).Length);
      // The Дет* mask keeps only Деталь, and listing petrov after a space adds nothing.
      Assert.Equal([new Entry("ivanov", 1, "Деталь Д-1", "создан")], await Journal("objectMask=Дет*&users=petrov, ivanov&actions=1,2"));
      // Actions 2,3 keep only the entry written with operation 2.
      Assert.Equal("Сборка С-2", Assert.Single(await Journal("objectMask=*&users=ivanov&actions=2,3")).Object);
      Assert.Empty(await Journal("objectMask=*&users=petrov&actions=1,2"));
      // A start date far in the future leaves nothing.
      Assert.Empty(await Journal("objectMask=*&users=ivanov&actions=1,2&dateStart=2100-01-01"));
   }

   [Fact]
   public async Task A_full_backup_dumps_the_database_and_reports_its_state()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-backup");
      var dir = Directory.CreateTempSubdirectory("plm-backup-").FullName;
      try
      {
         // The backup id comes back as the raw response text and is polled through StatusAsync.
         var id = await (await client.PostAsJsonAsync($"{Api}create-full-backup", new { backupName = "b1", backupPath = dir })).Content.ReadAsStringAsync();
         // A target folder that does not exist gives a backup that ends with status 2.
         var failed = await (await client.PostAsJsonAsync($"{Api}create-full-backup", new { backupName = "b2", backupPath = Path.Combine(dir, "none") })).Content.ReadAsStringAsync();

         Assert.Equal((1, 1), await StatusAsync(client, id));
         Assert.Contains("CREATE TABLE dt_journal.journal", File.ReadAllText(Path.Combine(dir, "b1.sql")));
         Assert.Equal((2, 2), await StatusAsync(client, failed));
         // An id that no backup was started with reports status 3.
         Assert.Equal(3, (await client.GetFromJsonAsync<FullStatus>($"{Api}check-full-backup-status?backupId=none", Json)).Status);
      }
      finally
      {
         // Removes the temp folder and the dump whatever the outcome.
         Directory.Delete(dir, true);
      }
   }

   /// <summary>
   /// Polls every 100 ms while Status is 0, giving up after 300 more tries (about 30 seconds), and
   /// returns the last Status and Database either way.
   /// </summary>
   private static async Task<(int, int)> StatusAsync(HttpClient client, string id)
   {
      for (var i = 0; ; i++)
      {
         var status = await client.GetFromJsonAsync<FullStatus>($"{Api}check-full-backup-status?backupId={id}", Json);
         if (status.Status != 0 || i == 300)
            return (status.Status, status.Database);
         await Task.Delay(100);
      }
   }

   [Fact]
   public async Task Only_an_administrator_may_use_the_tools()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "dba-user");
      // With the flag cleared on ivanov, the request answers 500 with 80001 in the body.
      db.Execute("update md_types.users set is_admin = 0 where name = 'ivanov'");

      var response = await client.GetAsync($"{Api}get-activity");

      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      Assert.Contains("80001", await response.Content.ReadAsStringAsync());
   }
}
