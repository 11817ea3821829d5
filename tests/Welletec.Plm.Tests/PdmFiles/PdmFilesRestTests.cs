/*
 * Drives file handling over HTTP for a logged-in session: the zipped transfer upload, listing and
 * downloading a version's files, and checking a version out, uploading into it, then checking it
 * in or cancelling. Each test seeds its own version through Version, with its own id and product,
 * so tests sharing the class database do not collide. Each then acts through the API and checks
 * the outcome by downloading the file or by reading the checkout tables directly through Scalar.
 * The failure test expects a refused transfer to leave neither a checkout row nor a changed file.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Npgsql;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.PdmFiles;

/// <summary> api/v3/FilesTransfer, api/Pdm and api/PdmCheckout of the program after a login: a client's session on files. </summary>
public sealed class PdmFilesRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults read the camelCase JSON into the records below.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Checkout(int CheckoutId, string Description);

   /// <summary>
   /// Seeds a Деталь version 1 with one file under the path docs\ and gives ivanov privileges 3 on
   /// it. The values go straight into the SQL text. content is a PostgreSQL bytea hex literal, so
   /// @"\x05" stores the single byte 5.
   /// </summary>
   private void Version(int id, string product, string file, string content)
   {
      db.Execute($"insert into dt_objects.versions (id, type_name, product, version) values ({id}, 'Деталь', '{product}', '1')");
      db.Execute($@"insert into dt_objects.files (id_version, name, path, size, content) values ({id}, '{file}', 'docs\', 1, '{content}')");
      db.Execute($"insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select {id}, 0, id, 3 from md_types.users where name = 'ivanov'");
   }

   /// <summary>
   /// Reads one value from the class database exactly as the driver returns it, so count(*) comes
   /// back as a long and an integer column as an int.
   /// </summary>
   private object Scalar(string sql)
   {
      using var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(AppServerDataTests.Pg.ConnectionString) { Database = db.Name }.ConnectionString);
      connection.Open();
      return new NpgsqlCommand(sql, connection).ExecuteScalar();
   }

   [Fact]
   public async Task A_zip_uploaded_by_transfer_is_the_versions_file_in_the_new_state()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-transfer");
      Version(3001, "Вал", "val.txt", @"\x01");
      // Creates the state the transfer is expected to set, if it is missing; on conflict keeps a
      // repeated insert from failing.
      db.Execute("insert into md_types.states (name) values ('Загружен') on conflict do nothing");

      using var zip = new MemoryStream();
      // The archive leaves the stream open. Disposing it before ToArray writes the zip's
      // directory. The entry path uses a forward slash.
      using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
      await using (var entry = archive.CreateEntry("docs/val.txt").Open())
         entry.Write([7, 8, 9]);
      using var form = new MultipartFormDataContent
      {
         { new StringContent(db.Name), "Database" },
         { new StringContent("3001"), "VersionId" },
         { new ByteArrayContent(zip.ToArray()), "FileData", "files.zip" }
      };
      var uploaded = await client.PostAsync("api/v3/FilesTransfer/upload-transfer-file", form);
      Assert.True(uploaded.IsSuccessStatusCode, await uploaded.Content.ReadAsStringAsync());
      // The answer names the stored file with a backslash separator, even though the zip entry
      // used a forward slash.
      Assert.Equal([@"docs\val.txt"], await uploaded.Content.ReadFromJsonAsync<string[]>());

      Assert.Equal(new byte[] { 7, 8, 9 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Вал&versionNumber=1&fileName=val.txt&filePath=docs"));
      // No ObjectState was sent, yet the version is expected to end in Загружен.
      Assert.Equal("Загружен", Scalar("select state from dt_objects.versions where id = 3001"));
      // An empty answer means no checkout is left open for the session.
      Assert.Equal(string.Empty, await client.GetStringAsync("api/CheckOut/current-check-out"));
   }

   private record Found(int IdVersion, string Product);

   private record FileRow(string Name, string LocalName, int Size);

   [Fact]
   public async Task An_object_found_by_its_name_lists_and_downloads_its_file()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-files");
      Version(3002, "Ось", "os.txt", @"\x05");

      var found = await client.PostAsJsonAsync("api/ObjectSearch/find-objects-simple", new { searchText = "Ось", options = 4, attributes = Array.Empty<string>(), context = Array.Empty<int>(), types = Array.Empty<string>() });
      Assert.True(found.IsSuccessStatusCode, await found.Content.ReadAsStringAsync());
      // Exactly one version is expected for Ось, and its id drives the file listing.
      var version = Assert.Single(await found.Content.ReadFromJsonAsync<Found[]>(Json)).IdVersion;
      // Size 1 and the docs\ path come from the file row that Version inserted.
      Assert.Equal(new FileRow("os.txt", @"docs\", 1), Assert.Single(await client.GetFromJsonAsync<FileRow[]>($"api/v2/Pdm/files?idVersion={version}", Json)));
      Assert.Equal(new byte[] { 5 }, await client.GetByteArrayAsync("api/v2/Pdm/download-files?typeName=Деталь&productName=Ось&versionNumber=1&fileName=os.txt&filePath=docs"));
   }

   [Fact]
   public async Task A_version_checked_out_by_pdm_checkout_takes_a_file_and_is_checked_in()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-checkout");
      Version(3003, "Шток", "shtok.txt", @"\x01");

      // The checkout answers its project id as a JSON integer. That id is used below as checkoutId
      // and later as checkOutName.
      var checkedOut = await client.PostAsync("api/PdmCheckout/CheckOut", new FormUrlEncodedContent(new Dictionary<string, string>
         { ["typeName"] = "Деталь", ["productName"] = "Шток", ["versionNumber"] = "1" }));
      Assert.True(checkedOut.IsSuccessStatusCode, await checkedOut.Content.ReadAsStringAsync());
      var project = await checkedOut.Content.ReadFromJsonAsync<int>();
      var connect = await client.PostAsync("api/PdmCheckout/connect-to-checkout", new FormUrlEncodedContent(new Dictionary<string, string>
         { ["checkoutId"] = project.ToString(), ["dbName"] = db.Name }));
      Assert.True(connect.IsSuccessStatusCode, await connect.Content.ReadAsStringAsync());
      Assert.Contains(await client.GetFromJsonAsync<Checkout[]>("api/PdmCheckout/get-checkout", Json), c => c.CheckoutId == project);

      using var form = new MultipartFormDataContent
      {
         { new StringContent("3003"), "idDocument" },
         { new StringContent("shtok.txt"), "fileName" },
         { new StringContent("docs"), "fullFilePath" },
         { new ByteArrayContent([4, 2]), "fileData", "shtok.txt" }
      };
      // Uploads new content by version id into the checked-out version before check-in.
      var uploaded = await client.PostAsync("api/File/upload-file-by-id", form);
      Assert.True(uploaded.IsSuccessStatusCode, await uploaded.Content.ReadAsStringAsync());
      (await client.PostAsJsonAsync("api/CheckOut/check-in", new { checkOutName = project.ToString(), dbName = db.Name })).EnsureSuccessStatusCode();

      // After check-in the project is gone from the list, and the downloaded file holds the
      // uploaded bytes.
      Assert.DoesNotContain(await client.GetFromJsonAsync<Checkout[]>("api/PdmCheckout/get-checkout", Json), c => c.CheckoutId == project);
      Assert.Equal(new byte[] { 4, 2 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Шток&versionNumber=1&fileName=shtok.txt&filePath=docs"));
   }

   /// <summary>
   /// Builds the transfer form with an explicit ObjectState, unlike the form in the first test.
   /// </summary>
   private static MultipartFormDataContent Transfer(string database, int version, string state, byte[] zip) => new()
   {
      { new StringContent(database), "Database" },
      { new StringContent(version.ToString()), "VersionId" },
      { new StringContent(state), "ObjectState" },
      { new ByteArrayContent(zip), "FileData", "files.zip" }
   };

   [Fact]
   public async Task A_transfer_that_fails_after_the_check_out_leaves_the_version_free_and_its_file_as_it_was()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-transfer-fail");
      Version(3004, "Втулка", "vt.txt", @"\x01");
      using var zip = new MemoryStream();
      using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
      await using (var entry = archive.CreateEntry("docs/vt.txt").Open())
         entry.Write([9]);

      using var unknownState = Transfer(db.Name, 3004, "Нет такого", zip.ToArray());
      // An unknown state must fail before any checkout row is written and before the file is
      // replaced.
      Assert.False((await client.PostAsync("api/v3/FilesTransfer/upload-transfer-file", unknownState)).IsSuccessStatusCode);
      Assert.Equal(0L, Scalar("select count(*) from dt_checkout.objects where id_version = 3004"));
      Assert.Equal(new byte[] { 1 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Втулка&versionNumber=1&fileName=vt.txt&filePath=docs"));

      // A project with no user now holds 3004, so a valid transfer meets a version that is already
      // checked out.
      db.Execute("insert into dt_checkout.projects (id, id_user) values (900, null); insert into dt_checkout.objects (id_version, id_project) values (3004, 900)");
      using var locked = Transfer(db.Name, 3004, "Загружен", zip.ToArray());
      // The locked case is expected to surface as a 500, and the foreign project keeps its row.
      Assert.Equal(HttpStatusCode.InternalServerError, (await client.PostAsync("api/v3/FilesTransfer/upload-transfer-file", locked)).StatusCode);
      Assert.Equal(900, Scalar("select id_project from dt_checkout.objects where id_version = 3004"));
   }

   [Fact]
   public async Task Get_checkout_lists_the_users_own_projects_and_cancel_checkout_frees_only_those()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-cancel");
      Version(3005, "Гайка", "g.txt", @"\x01");
      Version(3006, "Болт", "b.txt", @"\x01");
      // Project 901 belongs to no user and holds 3006.
      db.Execute("insert into dt_checkout.projects (id, id_user, description) values (901, null, 'чужой'); insert into dt_checkout.objects (id_version, id_project) values (3006, 901)");
      var own = await client.PostAsync("api/PdmCheckout/CheckOut", new FormUrlEncodedContent(new Dictionary<string, string>
         { ["typeName"] = "Деталь", ["productName"] = "Гайка", ["versionNumber"] = "1" }));
      var project = await own.Content.ReadFromJsonAsync<int>();
      // Filtering to the two ids shows that only the session's own project is listed and 901 is
      // not.
      Assert.Equal([project], (await client.GetFromJsonAsync<Checkout[]>("api/PdmCheckout/get-checkout", Json)).Select(c => c.CheckoutId).Where(c => c == project || c == 901));

      // Both cancels must succeed, even the one naming the foreign project.
      foreach (var id in new[] { 901, project })
         (await client.PostAsync("api/PdmCheckout/cancel-checkout", new FormUrlEncodedContent(new Dictionary<string, string>
            { ["checkoutId"] = id.ToString(), ["dbName"] = db.Name }))).EnsureSuccessStatusCode();
      // string_agg joins the remaining ids. Only 3006 should be left, so the text is exactly 3006;
      // a comma-joined pair would fail to parse.
      Assert.Equal(3006, Convert.ToInt32(Scalar("select string_agg(id_version::text, ',') from dt_checkout.objects where id_version in (3005, 3006)")));
   }
}
