/*
 * Checks the SourceCodeAnalyzators endpoints, which the factory switches on through
 * EnableSourceCodeAnalyzators. With onlyModel=true they answer in JSON: the contracts come as an
 * array, and the controllers come with their endpoints and API versions. Without that flag, the
 * same lists come back as HTML pages.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// SourceCodeAnalyzators lists, by reflection over the program, its service contracts and its web API controllers.
/// </summary>
public sealed class SourceCodeAnalyzatorsTests : IClassFixture<AppServerFactory>
{
   private readonly HttpClient _client;

   public SourceCodeAnalyzatorsTests(AppServerFactory factory) => _client = factory.CreateClient();

   [Fact]
   public async Task ContractsAndControllers_ListWhatTheProgramHolds()
   {
      var contracts = await _client.GetFromJsonAsync<JsonElement>("/api/v1/SourceCodeAnalyzators/contracts?onlyModel=true");
      var controllers = await _client.GetFromJsonAsync<JsonElement>("/api/v1/SourceCodeAnalyzators/controllers?onlyModel=true");

      Assert.Equal(JsonValueKind.Array, contracts.ValueKind);
      // Single fails if HealthCheck is missing or listed twice, and the next line also requires it
      // to have exactly one endpoint.
      var healthCheck = controllers.EnumerateArray().Single(x => x.GetProperty("name").GetString() == "HealthCheck");
      var endpoint = healthCheck.GetProperty("endpoints").EnumerateArray().Single();
      Assert.Equal("GET", endpoint.GetProperty("httpMethod").GetString());
      // The HealthCheck GET must be listed under API versions 1.0 to 5.0, in this order.
      Assert.Equal(["1.0", "2.0", "3.0", "4.0", "5.0"],
         endpoint.GetProperty("apiVersions").EnumerateArray().Select(x => x.GetProperty("version").GetString()));

      // Without onlyModel the same lists come as HTML pages.
      Assert.Contains("<h2>HealthCheck</h2>", await _client.GetStringAsync("/api/v1/SourceCodeAnalyzators/controllers"));
      Assert.Contains("<html>", await _client.GetStringAsync("/api/v1/SourceCodeAnalyzators/contracts"));
   }
}
