/*
 * Tests the secondary views of links and documents and the annotations over HTTP, through a
 * program built by ProgramSession on the AppServerDatabase fixture after a login. Data is seeded
 * with SQL, a view is saved (through a SOAP call or a multipart form), and it is then fetched
 * through the two-step download of DownloadAsync or the revision endpoints. The first test checks
 * a link's view, the document's presentation and an unknown link. The second checks that an
 * annotation's update rewrites it and that an unknown revision is not found.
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

/// <summary> The views of links, the presentations of business objects and the annotations, through the program after a login. </summary>
public sealed class LinkViewRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults use camelCase names and case-insensitive matching, which is what lets the JSON
   /// body's downloadId fill DownloadId.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
   /// <summary>
   /// The data-contract XML namespace that the SOAP arguments below are qualified with.
   /// </summary>
   private const string Models = "http://schemas.datacontract.org/2004/07/Welletec.Plm.AppServer.Contracts.Models";

   /// <summary> The client's copy: older than any view, so the view is downloaded. </summary>
   private static readonly object Old = new { modifiedUtc = "2000-01-01T00:00:00" };

   private record Download(Guid DownloadId);

   /// <summary>
   /// A view revision has no parent, while its annotation has the view as its parent; the second
   /// test uses this to pick the annotation.
   /// </summary>
   private record Revision(int Id, int? ParentId);

   private static async Task<byte[]> DownloadAsync(HttpClient client, string route, object request)
   {
      // The first step creates a download session, and it must answer 201. On failure, the message
      // carries the status together with the response body.
      var created = await client.PostAsJsonAsync($"api/downloads/{route}", request);
      Assert.True(created.StatusCode == HttpStatusCode.Created, created.StatusCode + await created.Content.ReadAsStringAsync());
      // The second step fetches the bytes by the DownloadId read from the first step's response.
      return await client.GetByteArrayAsync($"api/downloads/{route}/{(await created.Content.ReadFromJsonAsync<Download>(Json)).DownloadId}");
   }

   [Fact]
   public async Task A_links_view_and_a_presentation_saved_from_a_documents_file_are_downloaded()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "sv-link");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (5001, 'Сборка', 'Узел', '1'), (5002, 'Деталь', 'Ось', '1')");
      // Version 5001 is linked to itself as parent, with 5002 as the child. Its file is stored
      // under 'docs\' with a trailing backslash, while the SOAP path names the directory "docs".
      db.Execute(@"insert into dt_objects.links (id, parent_id, child_id) values (5001, 5001, 5002);
         insert into dt_objects.files (id_version, name, path, size, content) values (5001, 'prev.png', 'docs\', 2, '\x0304')");

      // The same file is saved twice: once for link 5001, and once with link id 0.
      foreach (var link in new[] { 5001, 0 })
         await ProgramSession.SoapAsync(client, "ISecondaryViewContract", "SaveSecondaryView_Internal", ("file",
            $"<b:documentId xmlns:b=\"{Models}\">5001</b:documentId><b:linkId xmlns:b=\"{Models}\">{link}</b:linkId>" +
            $"<b:path xmlns:b=\"{Models}\"><b:directory>docs</b:directory><b:filename>prev.png</b:filename></b:path>"));

      // Both downloads return the file's stored bytes, which the asserts expect as 3 and 4.
      Assert.Equal(new byte[] { 3, 4 }, await DownloadAsync(client, "linksecondaryview", new { linkId = 5001, properties = Old }));
      Assert.Equal(new byte[] { 3, 4 }, await DownloadAsync(client, "secondaryview/bo", new { versionId = 5001, code = "PNG" }));
      // For a link with no view, the download is refused with 404 when the session is created.
      Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync("api/downloads/linksecondaryview", new { linkId = 5099, properties = Old })).StatusCode);
   }

   [Fact]
   public async Task An_annotation_saved_is_rewritten_by_its_update_and_an_unknown_revision_is_not_found()
   {
      // The secondary-view services need the C3D settings, so the local store directory is pointed
      // at the temp folder.
      var c3d = new ConfigurationBuilder().AddInMemoryCollection([new("C3dService:LocalStoreDir", Path.GetTempPath())]).Build();
      using var factory = ProgramSession.Factory(db, s => s.AddSingleton(new C3DServiceConfigFactory(c3d)));
      var client = await ProgramSession.LoginAsync(db, factory, "sv-annotation");
      db.Execute("insert into dt_objects.versions (id, type_name, product, version) values (5003, 'Чертёж', 'Корпус', '1')");
      using var form = new MultipartFormDataContent
      {
         { new StringContent("5003"), "DocumentId" },
         { new StringContent("k.pdf"), "FileName" },
         { new ByteArrayContent([1]), "Content", "k.pdf" }
      };
      // Saving the view answers with the new revision's id as a bare integer.
      var view = await (await client.PostAsync("api/v2.0/SecondaryView/save-secondary-view", form)).Content.ReadFromJsonAsync<int>();

      (await client.PostAsJsonAsync("api/v2.0/secondary-view/save-annotation-file", new { documentId = 5003, annotation = "first" })).EnsureSuccessStatusCode();
      (await client.PutAsJsonAsync($"api/v2.0/secondary-view/update-annotation-file?revisionId={view}", new { documentId = 5003, annotation = "second" })).EnsureSuccessStatusCode();

      // After a save and an update, the view has exactly one annotation revision, so the update
      // rewrote the annotation instead of adding another.
      var annotation = Assert.Single(await client.GetFromJsonAsync<Revision[]>("api/v2.0/SecondaryView/get-secondary-view-revisions?documentId=5003", Json), r => r.ParentId == view);
      // The annotation's content is the update's text.
      Assert.Equal("second", await client.GetStringAsync($"api/v2.0/secondary-view/file?revisionId={annotation.Id}&returnFile=true"));
      // A revision id with no row gives 404.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("api/v2.0/secondary-view/open?revisionId=5999")).StatusCode);
   }
}
