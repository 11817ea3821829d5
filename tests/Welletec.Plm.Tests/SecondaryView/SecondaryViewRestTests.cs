/*
 * Tests the download and secondary-view endpoints of the program after a login, on data seeded
 * with SQL into the AppServerDatabase fixture. A download is a session: a POST creates it and
 * answers 201 with its id and a file description, a GET by that id returns the bytes, and posting
 * the description back to view ends the session. The zip test asks for several files at once, and
 * the last test saves a view, reads its revisions, downloads it and adds an annotation.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.C3d.Config;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.SecondaryView;

/// <summary> api/v2.0/downloads and api/v2.0/SecondaryView of the program after a login. </summary>
public sealed class SecondaryViewRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults let camelCase properties such as downloadId and file bind to the records below.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// File is kept as raw JSON so that it can be posted back unchanged to end the session.
   /// </summary>
   private record Download(Guid DownloadId, JsonElement File);

   /// <summary>
   /// Revisions are compared whole, so the number and the user name are part of every match.
   /// </summary>
   private record Revision(int Id, string Number, string UserName);

   [Fact]
   public async Task A_versions_file_is_downloaded_in_a_download_session()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "sv-download");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (1001, 'Чертёж', 'Вал', '1')");
      // The file is stored under 'docs\' with a trailing backslash, and the request below names
      // the directory as "docs".
      db.Execute(@"insert into dt_objects.files (id_version, name, path, size, content) values (1001, 'val.txt', 'docs\', 3, '\x010203')");

      var created = await client.PostAsJsonAsync("api/v2.0/downloads/file", new { documentId = 1001, path = new { directory = "docs", filename = "val.txt" } });
      Assert.True(created.StatusCode == HttpStatusCode.Created, created.StatusCode + await created.Content.ReadAsStringAsync());
      // The positional record deconstructs into the session id and the file description.
      var (download, file) = await created.Content.ReadFromJsonAsync<Download>(Json);
      Assert.Equal(new byte[] { 1, 2, 3 }, await client.GetByteArrayAsync($"api/v2.0/downloads/{download}"));

      (await client.PostAsJsonAsync($"api/v2.0/downloads/view/{download}", file)).EnsureSuccessStatusCode();
      // Once the file description has been posted to view, the session is gone and the same GET no
      // longer succeeds.
      Assert.False((await client.GetAsync($"api/v2.0/downloads/{download}")).IsSuccessStatusCode);
   }

   [Fact]
   public async Task The_files_asked_for_are_downloaded_in_one_zip()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "sv-zip");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (1003, 'Чертёж', 'Шток', '1')");
      db.Execute(@"insert into dt_objects.files (id_version, name, path, size, content) values (1003, 'shtok.txt', 'docs\', 2, '\x0405')");
      // Grants ivanov, the user the revision test shows as logged in, privileges on version 1003
      // before the zip request.
      db.Execute("insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select 1003, 0, id, 1 from md_types.users where name = 'ivanov'");

      // The request is an array of document, name and directory triples, and each found file
      // becomes one zip entry.
      var zip = await client.PostAsJsonAsync("api/v2.0/downloads/download-files", new[] { new { documentId = 1003, fileName = "shtok.txt", filePath = "docs" } });
      Assert.True(zip.IsSuccessStatusCode, await zip.Content.ReadAsStringAsync());
      using var archive = new System.IO.Compression.ZipArchive(await zip.Content.ReadAsStreamAsync());
      using var content = new MemoryStream();
      // The only entry holds the stored bytes 4 and 5.
      await Assert.Single(archive.Entries).Open().CopyToAsync(content);
      Assert.Equal(new byte[] { 4, 5 }, content.ToArray());

      var missing = await client.PostAsJsonAsync("api/v2.0/downloads/download-files", new[] { new { documentId = 1003, fileName = "none.txt", filePath = "docs" } });
      // When a requested file is not found, the whole request answers 404 instead of returning a
      // zip.
      Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
   }

   [Fact]
   public async Task A_saved_secondary_view_is_a_revision_of_the_document_downloaded_and_annotated()
   {
      // The C3D settings (C3dService:LocalStoreDir) that the secondary-view controller's services take.
      var c3d = new ConfigurationBuilder().AddInMemoryCollection([new("C3dService:LocalStoreDir", Path.GetTempPath())]).Build();
      using var factory = ProgramSession.Factory(db, s => s.AddSingleton(new C3DServiceConfigFactory(c3d)));
      var client = await ProgramSession.LoginAsync(db, factory, "sv-view");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (1002, 'Чертёж', 'Ось', '1')");

      // The form fields DocumentId, FileName and Content carry the view, with Content sent as a
      // file part.
      using var form = new MultipartFormDataContent
      {
         { new StringContent("1002"), "DocumentId" },
         { new StringContent("os.pdf"), "FileName" },
         { new ByteArrayContent([7, 8]), "Content", "os.pdf" }
      };
      var saved = await client.PostAsync("api/v2.0/SecondaryView/save-secondary-view", form);
      Assert.True(saved.IsSuccessStatusCode, await saved.Content.ReadAsStringAsync());
      // The save answers with the new revision's id.
      var id = await saved.Content.ReadFromJsonAsync<int>();
      // The first view of the document is revision number "1", saved by the logged-in user ivanov.
      Assert.Equal(new Revision(id, "1", "ivanov"),
         Assert.Single(await client.GetFromJsonAsync<Revision[]>("api/v2.0/SecondaryView/get-secondary-view-revisions?documentId=1002", Json)));

      // The client's modifiedUtc is older than the view, so the session is created with the
      // content to download.
      var created = await client.PostAsJsonAsync("api/v2.0/downloads/secondaryview", new { revisionId = id, properties = new { modifiedUtc = "2000-01-01T00:00:00" } });
      Assert.True(created.StatusCode == HttpStatusCode.Created, created.StatusCode + await created.Content.ReadAsStringAsync());
      var download = (await created.Content.ReadFromJsonAsync<Download>(Json)).DownloadId;
      Assert.Equal(new byte[] { 7, 8 }, await client.GetByteArrayAsync($"api/v2.0/downloads/secondaryview/{download}"));

      var annotated = await client.PostAsJsonAsync("api/v2.0/secondary-view/save-annotation-file", new { documentId = 1002, annotation = "note" });
      Assert.True(annotated.IsSuccessStatusCode, await annotated.Content.ReadAsStringAsync());
      // The annotation is listed as a revision of its own beside the view and holds the annotation
      // text.
      var annotation = Assert.Single(await client.GetFromJsonAsync<Revision[]>("api/v2.0/SecondaryView/get-secondary-view-revisions?documentId=1002", Json), r => r.Id != id);
      Assert.Equal("note", await client.GetStringAsync($"api/v2.0/secondary-view/file?revisionId={annotation.Id}&returnFile=true"));
   }
}
