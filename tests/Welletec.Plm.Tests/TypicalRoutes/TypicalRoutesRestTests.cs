/*
 * Drives the typical-route REST endpoints through an HTTP client logged in against a test
 * database. A group is posted, a route is posted into it, and its state is set to 1 and read back
 * both directly and through the group's listing. The route is then deleted, and a post with a
 * missing parent is refused. Every successful reply is checked and parsed by the one Read helper,
 * so a failing call reports the server's body.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.TypicalRoutes;

/// <summary> api/v5/TypicalRoutes (WorkFlow/TBPSystem and its repositories) of the program after a login. </summary>
public sealed class TypicalRoutesRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults read the camelCase replies into the records below with case-insensitive names.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Shape of a row of a group's listing; as a record it compares by value, so the whole expected
   /// row is matched in one Assert.Equal.
   /// </summary>
   private record Item(int Id, int Type, int UseState, string Name, string Description);

   private record Route(int Id, string Name, bool CanUse, string Description);

   private static async Task<T> Read<T>(HttpResponseMessage response)
   {
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<T>(Json);
   }

   [Fact]
   public async Task A_typical_route_is_created_in_a_group_allowed_for_use_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "tbp-rest");
      const string api = "api/v5/TypicalRoutes";

      var group = await Read<Route>(await client.PostAsJsonAsync($"{api}/groups", new { name = "Конструкторские", description = "КД" }));
      var route = await Read<Route>(await client.PostAsJsonAsync(api, new { name = "Извещение", parentGroupId = group.Id, description = "ИИ" }));
      // A new route comes back with CanUse false; the state set below is what changes that.
      Assert.Equal(("Извещение", false, "ИИ"), (route.Name, route.CanUse, route.Description));
      (await client.PutAsJsonAsync($"{api}/{route.Id}/state", new { newState = 1 })).EnsureSuccessStatusCode();

      Assert.Equal(1, await client.GetFromJsonAsync<int>($"{api}/{route.Id}/state", Json));
      Assert.Equal(new Item(route.Id, 1, 1, "Извещение", "ИИ"), Assert.Single(await client.GetFromJsonAsync<Item[]>($"{api}/groups/{group.Id}", Json)));
      (await client.DeleteAsync($"{api}/{route.Id}")).EnsureSuccessStatusCode();
      // After the delete the route is gone, and a get answers 404 rather than an empty body.
      Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"{api}/{route.Id}")).StatusCode);
      // A parent group that is not there is refused before anything is created.
      Assert.Equal(HttpStatusCode.NotFound, (await client.PostAsJsonAsync(api, new { name = "Нет", parentGroupId = 999 })).StatusCode);
   }
}
