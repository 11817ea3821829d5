/*
 * Drives the administrator endpoints for the file store over HTTP against a fixture database. Each
 * test logs in, raises the user to administrator, seeds rows with raw SQL and posts actions whose
 * JSON answers are read into small private records. The checkup test runs three steps in order
 * (checkup, junk deletion, metadata repair) and then expects the checkup to report nothing among
 * its own rows. The backup test creates a filtered backup, reads its status and checks the backup
 * contents table directly in the database.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Npgsql;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.DbAdministrator;

/// <summary> The database's file store through api/v2/DbAdministrator: its checkup, junk, metadata and backups, as an administrator. </summary>
public sealed class FileStoreRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults bind camelCase JSON names case-insensitively, so the records below match the
   /// server's fields.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
   private const string Api = "api/v2/DbAdministrator/";

   private record Found(int Id, string Type, string RelativePath, int ErrorCode);

   private record Outcome(string Type, string RelativePath, int ErrorCode);

   private record FileList<T>(T[] Files);

   private record BackupState(int Status, double Progress);

   private record Problem(string Title, int? PdmErrorCode);

   /// <summary>
   /// The administrator flag is set by SQL after the login, so it is in place for every request the
   /// returned client makes.
   /// </summary>
   private async Task<HttpClient> AdminAsync(AppServerFactory factory, string session)
   {
      var client = await ProgramSession.LoginAsync(db, factory, session);
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      return client;
   }

   /// <summary>
   /// The response body becomes the assertion message, so a failing call shows the server's text in
   /// the test output.
   /// </summary>
   private static async Task<T> PostAsync<T>(HttpClient client, string action, object body)
   {
      var response = await client.PostAsJsonAsync(Api + action, body);
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<T>(Json);
   }

   [Fact]
   public async Task The_checkup_finds_junk_and_wrong_metadata_which_are_deleted_and_mended()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-store");
      db.Execute(@"insert into dt_objects.versions (id, type_name, product, version) values (9301, 'Деталь', 'Д-3', '1');
         insert into dt_objects.files (id, id_version, name, path, size, crc, content) values (9301, 9301, 'c.txt', '', 5, 0, '\x01');
         insert into dt_altviews.views (id, id_version, number, name, content) values (9302, 9399, '1', 'old.pdf', '\x02')");

      // Only ids above 9300 are kept, so rows that other tests put into the shared class fixture
      // database do not disturb the comparison.
      async Task<Found[]> Checkup() => (await PostAsync<FileList<Found>>(client, "checkup-storage", new { storageId = Guid.Empty })).Files.Where(f => f.Id > 9300).ToArray();
      // Each finding has its own code. File 9301 claims size 5 but holds one byte. View 9302
      // points at version 9399, which was never inserted.
      Assert.Equal([new(9301, "File", "9301", 3), new(9302, "View", "9302", 1)], await Checkup());

      var deleted = await PostAsync<FileList<Outcome>>(client, "delete-junk-files", new
      {
         storageId = Guid.Empty, files = new[] { new { type = "View", relativePath = "9302" }, new { type = "File", relativePath = "9301" } }
      });
      // Results come back in request order. The orphaned view is deleted with 0. The file answers
      // 2 and stays, since the metadata update below still succeeds on it.
      Assert.Equal([new("View", "9302", 0), new("File", "9301", 2)], deleted.Files);
      var mended = await PostAsync<FileList<Outcome>>(client, "update-files-metadata", new { storageId = Guid.Empty, files = new[] { new { type = "File", relativePath = "9301" } } });
      Assert.Equal([new("File", "9301", 0)], mended.Files);
      Assert.Empty(await Checkup());
   }

   [Fact]
   public async Task A_storage_backup_copies_the_contents_its_filter_names_and_its_status_is_read()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await AdminAsync(factory, "dba-backup");
      db.Execute(@"insert into dt_objects.versions (id, type_name, product, version) values (9401, 'Деталь', 'Д-4', '1');
         insert into dt_objects.files (id_version, name, path, content) values (9401, 'a.TXT', '', '\x01'), (9401, 'b.pdf', '', '\x02')");

      // Of the two seeded files only a.TXT matches the masks, so the match ignores letter case.
      var made = await client.PostAsJsonAsync($"{Api}create-storage-backup", new { fileStorageGuid = Guid.Empty, typeFilter = "*.txt; *.doc" });
      Assert.Equal(HttpStatusCode.Created, made.StatusCode);
      var backup = await made.Content.ReadFromJsonAsync<Guid>();
      // The status is read right after creation and must already be 1 with progress 100.
      Assert.Equal(new BackupState(1, 100), await client.GetFromJsonAsync<BackupState>($"{Api}check-backup-status?fileStorageGuid={Guid.Empty}&backupGuid={backup}", Json));
      // The contents table is read over a separate connection, built from the shared server's
      // connection string with the test database name put in.
      using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = db.Name }.ConnectionString))
      {
         connection.Open();
         Assert.Equal("a.TXT", new NpgsqlCommand($"select string_agg(name, ',') from dt_objects.store_backup_contents where id_backup = '{backup}'", connection).ExecuteScalar());
      }

      // A fresh random guid names no backup, and the error body carries the expected program error
      // code.
      var unknown = await client.GetAsync($"{Api}check-backup-status?fileStorageGuid={Guid.Empty}&backupGuid={Guid.NewGuid()}");
      Assert.Equal(100103, (await unknown.Content.ReadFromJsonAsync<Problem>(Json)).PdmErrorCode);
   }
}
