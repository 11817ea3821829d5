/*
 * Drives the uploads REST endpoints through the test server. A POST under a session header creates
 * an upload whose id comes back as the last segment of the Location header and is recorded in that
 * session. A PUT to that location then stores the body in a temp file named by the id. A PUT to a
 * random id, sent with no session and no prior POST, shows the error shape.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Files;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerControllers;

/// <summary>
/// api/uploads asked of the program over HTTP: an upload started for the client's session, then its content sent.
/// </summary>
public sealed class UploadsTests(AppServerFactory factory) : IClassFixture<AppServerFactory>
{
   [Fact]
   public async Task Upload_CreatedForTheSession_ThenItsContentAccepted()
   {
      var client = factory.CreateClient();
      client.DefaultRequestHeaders.Add(ServiceOperationContext.SESSION_HEADER, "uploads-test");

      var created = await client.PostAsJsonAsync("/api/v2/uploads", new { checksum = "c", size = 5, uploadData = "a.txt" });
      Assert.Equal(HttpStatusCode.Created, created.StatusCode);
      // The last path segment of Location is the new upload's id.
      var uploadId = Guid.Parse(created.Headers.Location!.Segments.Last());
      var session = factory.Services.GetRequiredService<SessionManager>().GetSession("uploads-test");
      Assert.Contains(new UploadId(uploadId), session.ProjectUploads);

      var sent = await client.PutAsync(created.Headers.Location, new StringContent("hello"));
      Assert.Equal(HttpStatusCode.Accepted, sent.StatusCode);
      // The content is expected in an uploads folder under the system temp path, in a file named
      // by the upload id.
      Assert.Equal("hello", await File.ReadAllTextAsync(Path.Combine(Path.GetTempPath(), "uploads", uploadId.ToString())));
   }

   [Fact]
   public async Task Content_ForAnUnknownUpload_IsRefusedWithError320()
   {
      // Neither a session header nor a prior POST exists, so the id is unknown. The answer is a
      // 500 whose JSON body carries pdmErrorCode 320.
      var sent = await factory.CreateClient().PutAsync($"/api/uploads/{Guid.NewGuid()}", new StringContent("x"));

      var problem = await sent.Content.ReadFromJsonAsync<JsonElement>();
      Assert.Equal(HttpStatusCode.InternalServerError, sent.StatusCode);
      Assert.Equal(320, problem.GetProperty("pdmErrorCode").GetInt32());
   }
}
