using System.Net;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.ControllersB;

/// <summary>
/// The program with the workflow, report, script, async task and administration controllers joined.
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

   /// <summary>
   /// One generation per area: the document of every API version is built, so no two actions claim
   /// a route; Supr's 2.0 tasks come from SuprControllerV2 over the older class it derives from.
   /// </summary>
   [Fact]
   public async Task ApiDocuments_OfEveryVersion_AreBuiltWithoutConflicts()
   {
      var paths = new Dictionary<int, JsonElement>();
      for (var version = 1; version <= 5; version++)
         paths[version] = JsonDocument.Parse(await _client.GetStringAsync($"/swagger/v{version}/swagger.json")).RootElement.GetProperty("paths");

      Assert.True(paths[1].TryGetProperty("/api/v1/Supr/get-task-history", out _));
      Assert.True(paths[2].TryGetProperty("/api/v2/Supr/set-tasks-states", out _));
      Assert.True(paths[5].TryGetProperty("/api/v5/OrgStructure/get-address-book-tree-mode-2", out _));
      Assert.True(paths[4].TryGetProperty("/api/v4/AsyncTasks/server-reports", out _));
   }
}
