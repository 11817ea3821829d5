/*
 * Tests, over REST, that a file added in a checked-out version belongs to the version after
 * check-in, and that a partial save of ids outside the check-out changes nothing. Each test first
 * seeds version 1 of a part. CheckOutAsync then logs in, checks it out, connects, and reads the id
 * of the single locked version. Later requests and the asserts use that id and the project name.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.FilesCheckOut;

/// <summary> api/CheckOut and api/File (MainSystem/CheckOutSystem, FileSystem) of the program after a login. </summary>
public sealed class FileCheckOutRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults map the camelCase JSON members onto the records below without regard to case.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Only IdVersion is read from each entry of get-locked-objects.
   /// </summary>
   private record Locked(int IdVersion);

   /// <summary>
   /// Positional record, so the assert below compares all four fields by value against one expected
   /// instance.
   /// </summary>
   private record Registered(int IdDocument, string OldName, string OldLocalname, int OldSize);

   [Fact]
   public async Task A_file_added_in_a_checked_out_version_is_the_versions_after_check_in()
   {
      using var factory = ProgramSession.Factory(db);
      db.Execute("insert into dt_objects.versions (type_name, product, version) values ('Деталь', 'Вал', '1')");
      // The version row must exist before CheckOutAsync, because the check-out looks it up by
      // type, product and number.
      var (client, project, version) = await CheckOutAsync(factory, "files-rest", "Вал");

      using var form = new MultipartFormDataContent
      {
         { new StringContent(version.ToString()), "IdDocument" },
         { new StringContent("val.txt"), "FileName" },
         { new StringContent("docs"), "Directory" },
         { new StringContent("2026-01-02T00:00:00"), "CreatedAt" },
         { new StringContent("2026-01-02T00:00:00"), "ModifiedAt" },
         { new ByteArrayContent([1, 2, 3]), "FileData", "val.txt" }
      };
      // The error body is passed as the assert message, so a failed upload shows the server's
      // reason.
      var added = await client.PostAsync("api/File/add", form);
      Assert.True(added.IsSuccessStatusCode, await added.Content.ReadAsStringAsync());
      (await client.PostAsJsonAsync("api/CheckOut/check-in", new { checkOutName = project, dbName = db.Name })).EnsureSuccessStatusCode();

      // An empty answer means check-in ended the project.
      Assert.Equal(string.Empty, await client.GetStringAsync("api/CheckOut/current-check-out"));
      // Looks up val.txt by file name and local name, with no project open.
      var file = await client.PostAsJsonAsync("api/File/check-file-name-ex", new { fileName = "val.txt", localname = "docs" });
      // The returned path ends in a backslash and the size is 3, the number of bytes uploaded. The
      // file is found under the checked-out version's id.
      Assert.Equal(new Registered(version, "val.txt", @"docs\", 3), Assert.Single(await file.Content.ReadFromJsonAsync<Registered[]>(Json)));
   }

   [Fact]
   public async Task A_partial_save_of_objects_not_in_the_check_out_saves_nothing()
   {
      using var factory = ProgramSession.Factory(db);
      db.Execute("insert into dt_objects.versions (type_name, product, version) values ('Деталь', 'Ось', '1')");
      var (client, project, version) = await CheckOutAsync(factory, "files-partial", "Ось");

      // Asks for a partial save of version + 1000, an id that is not in this check-out, with
      // keepLocked false and options 0.
      var saved = await client.PostAsJsonAsync("api/CheckOut/partial-save-changes", new { checkOut = project, dbName = db.Name, keepLocked = false, objectIds = new[] { version + 1000 }, options = 0 });
      Assert.True(saved.IsSuccessStatusCode, await saved.Content.ReadAsStringAsync());
      // The request succeeds, yet the checked-out version is still the single locked object, so
      // nothing was saved or released.
      Assert.Equal(version, Assert.Single(await client.GetFromJsonAsync<Locked[]>("api/CheckOut/get-locked-objects", Json)).IdVersion);
   }

   /// <summary> Logs in, checks out version 1 of the part and connects to the check-out; gives its project and version id. </summary>
   private async Task<(HttpClient Client, string Project, int Version)> CheckOutAsync(AppServerFactory factory, string session, string product)
   {
      var client = await ProgramSession.LoginAsync(db, factory, session);
      var project = await client.GetStringAsync($"api/CheckOut/check-out?typeName=Деталь&productName={product}&versionNumber=1&mode=0");
      Assert.Equal("1", await client.GetStringAsync($"api/CheckOut/connect-to-check-out?checkOutName={project}&dbName={db.Name}"));
      // Single means the check-out must lock exactly one version, the one just seeded.
      return (client, project, Assert.Single(await client.GetFromJsonAsync<Locked[]>("api/CheckOut/get-locked-objects", Json)).IdVersion);
   }
}
