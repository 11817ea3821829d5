/*
 * Checks, over HTTP, what the program does at start, using one AppServerFactory shared by the
 * class. With nothing answering at the configured COD address, the health check reports the COD
 * service and licence as failed. The COD service endpoint echoes that configured address back. The
 * Windows protocol check challenges an anonymous caller with Negotiate. The tests only read the
 * fixture's settings, so they can share one running server.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// The start's own jobs, asked of the program over HTTP.
/// </summary>
public sealed class AppServerStartTests : IClassFixture<AppServerFactory>
{
   private readonly AppServerFactory _factory;
   private readonly HttpClient _client;

   public AppServerStartTests(AppServerFactory factory)
   {
      _factory = factory;
      // The fixture starts the server once for the class, while each test instance gets its own
      // client to it.
      _client = factory.CreateClient();
   }

   [Fact]
   public async Task HealthCheck_WithoutCodService_ReportsCodAndLicenceFailed()
   {
      // The unversioned route and the v2 route must return the same shape, so each is checked in
      // turn.
      foreach (var path in new[] { "/HealthCheck", "/api/v2/HealthCheck" })
      {
         var health = await _client.GetFromJsonAsync<JsonElement>(path);

         Assert.False(health.GetProperty("isHealth").GetBoolean());
         Assert.False(health.GetProperty("codService").GetProperty("isHealth").GetBoolean());
         Assert.Equal(_factory.CodServiceUrl, health.GetProperty("codService").GetProperty("url").GetString());
         Assert.False(health.GetProperty("licenseService").GetProperty("isHealth").GetBoolean());
         // With the COD address unanswered, no database list can be read, so the array is empty
         // rather than missing.
         Assert.Empty(health.GetProperty("databases").EnumerateArray());
      }
   }

   [Fact]
   public async Task CodService_AnswersTheConfiguredAddress()
   {
      var answer = await _client.GetFromJsonAsync<JsonElement>("/api/v2/Service/cod-service");

      Assert.Equal(_factory.CodServiceUrl, answer.GetProperty("url").GetString());
   }

   [Fact]
   public async Task WindowsProtoCheck_Anonymous_AsksForNegotiate()
   {
      var response = await _client.GetAsync("/api/WindowsProto/check");

      Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
      // The 401 carries a Negotiate challenge, which works only because the factory runs the
      // program on Kestrel.
      Assert.Contains("Negotiate", response.Headers.WwwAuthenticate.Select(x => x.Scheme));
   }
}
