using System.IO.Compression;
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
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Checkout(int CheckoutId, string Description);

   private void Version(int id, string product, string file, string content)
   {
      db.Execute($"insert into dt_objects.versions (id, type_name, product, version) values ({id}, 'Деталь', '{product}', '1')");
      db.Execute($@"insert into dt_objects.files (id_version, name, path, size, content) values ({id}, '{file}', 'docs\', 1, '{content}')");
      db.Execute($"insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select {id}, 0, id, 3 from md_types.users where name = 'ivanov'");
   }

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
      db.Execute("insert into md_types.states (name) values ('Загружен') on conflict do nothing");

      using var zip = new MemoryStream();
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
      Assert.Equal([@"docs\val.txt"], await uploaded.Content.ReadFromJsonAsync<string[]>());

      Assert.Equal(new byte[] { 7, 8, 9 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Вал&versionNumber=1&fileName=val.txt&filePath=docs"));
      Assert.Equal("Загружен", Scalar("select state from dt_objects.versions where id = 3001"));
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
      var version = Assert.Single(await found.Content.ReadFromJsonAsync<Found[]>(Json)).IdVersion;
      Assert.Equal(new FileRow("os.txt", @"docs\", 1), Assert.Single(await client.GetFromJsonAsync<FileRow[]>($"api/v2/Pdm/files?idVersion={version}", Json)));
      Assert.Equal(new byte[] { 5 }, await client.GetByteArrayAsync("api/v2/Pdm/download-files?typeName=Деталь&productName=Ось&versionNumber=1&fileName=os.txt&filePath=docs"));
   }

   [Fact]
   public async Task A_version_checked_out_by_pdm_checkout_takes_a_file_and_is_checked_in()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "pdm-checkout");
      Version(3003, "Шток", "shtok.txt", @"\x01");

      var checkedOut = await client.PostAsync("api/PdmCheckout/CheckOut", new FormUrlEncodedContent(new Dictionary<string, string>
         { ["typeName"] = "Деталь", ["productName"] = "Шток", ["versionNumber"] = "1" }));
      Assert.True(checkedOut.IsSuccessStatusCode, await checkedOut.Content.ReadAsStringAsync());
      var project = await checkedOut.Content.ReadFromJsonAsync<int>();
      var connect = await client.PostAsync("api/PdmCheckout/connect-to-checkout", new FormUrlEncodedContent(new Dictionary<string, string>
         { ["checkoutId"] = project.ToString(), ["dbName"] = db.Name }));
      Assert.True(connect.IsSuccessStatusCode, await connect.Content.ReadAsStringAsync());
      Assert.Equal(project, Assert.Single(await client.GetFromJsonAsync<Checkout[]>("api/PdmCheckout/get-checkout", Json)).CheckoutId);

      using var form = new MultipartFormDataContent
      {
         { new StringContent("3003"), "idDocument" },
         { new StringContent("shtok.txt"), "fileName" },
         { new StringContent("docs"), "fullFilePath" },
         { new ByteArrayContent([4, 2]), "fileData", "shtok.txt" }
      };
      var uploaded = await client.PostAsync("api/File/upload-file-by-id", form);
      Assert.True(uploaded.IsSuccessStatusCode, await uploaded.Content.ReadAsStringAsync());
      (await client.PostAsJsonAsync("api/CheckOut/check-in", new { checkOutName = project.ToString(), dbName = db.Name })).EnsureSuccessStatusCode();

      Assert.Empty(await client.GetFromJsonAsync<Checkout[]>("api/PdmCheckout/get-checkout", Json));
      Assert.Equal(new byte[] { 4, 2 }, await client.GetByteArrayAsync("api/Pdm/download-files?typeName=Деталь&productName=Шток&versionNumber=1&fileName=shtok.txt&filePath=docs"));
   }
}
