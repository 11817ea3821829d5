using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.WorkflowJoin;

/// <summary> api/v4/Routes (RoutesControllerV3 on RouteRepository and the workflow business logic) of the program after a login. </summary>
public sealed class RoutesRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static async Task<T> Read<T>(HttpResponseMessage response)
   {
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<T>(new JsonSerializerOptions(JsonSerializerDefaults.Web));
   }

   [Fact]
   public async Task A_process_made_from_a_typical_route_is_started()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "wf-routes");
      var typical = await Read<JsonElement>(await client.PostAsJsonAsync("api/v5/TypicalRoutes", new { name = "Согласование" }));

      var route = await Read<int>(await client.PostAsJsonAsync($"api/v4/Routes/by-typical/{typical.GetProperty("id").GetInt32()}",
         new { routeName = "Согласование чертежа", objectId = 0, dbName = "" }));
      (await client.PutAsJsonAsync($"api/v4/Routes/{route}/state", new { state = 1 })).EnsureSuccessStatusCode();

      Assert.Equal("1", (await Read<JsonElement>(await client.GetAsync($"api/v4/Routes/{route}/state"))).ToString());
   }
}
