/*
 * Logs in through the program's HTTP API, seeds an active and a completed route for one seeded
 * user, and checks that api/Routes/initial returns only the active route. The route is read into
 * the Route record, so the whole row compares by value.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.BPSystem;

/// <summary> api/Routes (RoutesControllerV1 on WorkFlow/BPSystem) of the program after a login. </summary>
public sealed class BPSystemRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private record Route(int Id, string RouteName, int State, string OwnerName);

   [Fact]
   public async Task The_initial_routes_are_the_users_own_not_completed_ones()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "bp-rest");
      db.Execute("""
         insert into dt_wf.routes (id, name, id_owner, wf_state) select 90, 'Согласование', id, 1 from md_types.users where name = 'ivanov';
         insert into dt_wf.routes (id, name, id_owner, wf_state) select 91, 'Завершённый', id, 3 from md_types.users where name = 'ivanov';
         """);

      // Web defaults match property names regardless of case, so the record's names bind to the
      // JSON.
      var routes = await client.GetFromJsonAsync<Route[]>("api/Routes/initial", new JsonSerializerOptions(JsonSerializerDefaults.Web));

      Assert.Equal(new Route(90, "Согласование", 1, "ivanov"), Assert.Single(routes));
   }
}
