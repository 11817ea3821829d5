using System.Net;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.ControllersB;

/// <summary>
/// The program with the script, report and async task parts joined.
/// </summary>
public sealed class ProgramTests : IClassFixture<AppServerFactory>
{
   private readonly HttpClient _client;

   public ProgramTests(AppServerFactory factory) => _client = factory.CreateClient();

   [Fact]
   public async Task InteractiveScriptsHub_AcceptsClients()
   {
      var response = await _client.PostAsync("/hubs/interactive-scripts/negotiate?negotiateVersion=1", null);

      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      var negotiation = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
      Assert.False(string.IsNullOrEmpty(negotiation.GetProperty("connectionToken").GetString()));
   }
}
