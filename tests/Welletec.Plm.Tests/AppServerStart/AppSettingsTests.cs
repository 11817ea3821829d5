/*
 * Checks the gate on the AppSettings endpoints. A client with no known session is refused both
 * reading and writing. A client whose session was registered with the program's SessionManager
 * under the client id the gate accepts gets back the contents of appsettings.json. Both tests
 * share one factory, and the second registers its own fresh session id, so neither depends on the
 * other.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Service;
using Xunit;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// AppSettings reads and writes appsettings.json beside the program only for the client its gate knows.
/// </summary>
public sealed class AppSettingsTests : IClassFixture<AppServerFactory>
{
   private readonly AppServerFactory _factory;

   public AppSettingsTests(AppServerFactory factory) => _factory = factory;

   /// <summary>
   /// The file is read fresh in each test and is the reference the endpoint's answer is compared
   /// with.
   /// </summary>
   private static string SettingsFile => Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json");

   [Fact]
   public async Task AppSettings_UnknownClient_IsRefused()
   {
      var client = _factory.CreateClient();

      var get = await client.GetAsync("/api/v2/AppSettings/get-appsettings");
      // The PUT body is the file's own text, so the request is well formed and the 403 can only
      // come from the gate.
      var set = await client.PutAsync("/api/v2/AppSettings/set-appsettings",
         new StringContent(File.ReadAllText(SettingsFile), System.Text.Encoding.UTF8, "application/json"));

      Assert.Equal(HttpStatusCode.Forbidden, get.StatusCode);
      Assert.Equal(HttpStatusCode.Forbidden, set.StatusCode);
   }

   [Fact]
   public async Task AppSettings_KnownClient_ReadsTheSettingsFile()
   {
      var sessionId = Guid.NewGuid().ToString();
      // The session is created through the program's own singleton, so the session header set
      // below resolves to a known client.
      _factory.Services.GetRequiredService<SessionManager>()
         .GetSessionAndUpdateTime(sessionId, null, "CLIENT_UNIQUE_ID_PLACEHOLDER");
      var client = _factory.CreateClient();
      client.DefaultRequestHeaders.Add(ServiceOperationContext.SESSION_HEADER, sessionId);

      var settings = await client.GetFromJsonAsync<JsonElement>("/api/v2/AppSettings/get-appsettings");

      var file = JsonDocument.Parse(File.ReadAllText(SettingsFile));
      // One value, MaxPoolSize, is compared as evidence that the endpoint returned this file's
      // settings.
      Assert.Equal(file.RootElement.GetProperty("ServerOptions").GetProperty("MaxPoolSize").GetInt32(),
         settings.GetProperty("ServerOptions").GetProperty("MaxPoolSize").GetInt32());
   }
}
