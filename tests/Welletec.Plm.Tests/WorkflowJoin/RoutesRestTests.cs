/*
 * Drives the route endpoints over HTTP after a login against a test database shared by the class.
 * One process is made from a typical route and started, and one is made directly for a checked-out
 * object. A third, made from a typical route, is checked to keep its multitask executors. Typical
 * routes, stages, arrows and multitasks are set up through the same API; extra users and
 * checked-out versions are inserted directly into the database. Each reply is checked for success
 * and parsed by Read.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.WorkflowJoin;

/// <summary> api/v4/Routes (RoutesControllerV3 on RouteRepository and the workflow business logic) of the program after a login. </summary>
public sealed class RoutesRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Only the user id of an executor entry is compared; other fields of the reply are ignored when
   /// it is read.
   /// </summary>
   private record Executor(int UserId);

   private static async Task<T> Read<T>(HttpResponseMessage response)
   {
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      return await response.Content.ReadFromJsonAsync<T>(new JsonSerializerOptions(JsonSerializerDefaults.Web));
   }

   /// <summary> A process whose one stage is petrov's (user 2), from the start's arrow: set running, it gives him the stage. </summary>
   [Fact]
   public async Task A_process_made_from_a_typical_route_is_started()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "wf-routes");
      db.Execute("insert into md_types.users (id, id_actor, name) values (2, 2, 'petrov')");
      var typical = (await Read<JsonElement>(await client.PostAsJsonAsync("api/v5/TypicalRoutes", new { name = "Согласование" }))).GetProperty("id").GetInt32();
      // The stage is active and given to user 2, so starting the process should hand its task to
      // petrov.
      var stage = await Read<int>(await client.PostAsJsonAsync($"api/v4/Routes/{typical}/stages", new { task = "Проверить чертёж", isActive = true, userId = 2 }));
      (await client.PostAsJsonAsync("api/v2/Workflow/add-route-items-seq", new { firstStageId = (int?)null, secondStageId = stage, type = 0 })).EnsureSuccessStatusCode();

      // Making a process from the typical route answers the new process's id, which the state and
      // task calls below use.
      var route = await Read<int>(await client.PostAsJsonAsync($"api/v4/Routes/by-typical/{typical}",
         new { routeName = "Согласование чертежа", objectId = 0, dbName = "" }));
      (await client.PutAsJsonAsync($"api/v4/Routes/{route}/state", new { state = 1 })).EnsureSuccessStatusCode();

      // The state comes back as a bare JSON number, so the element's raw text is compared with
      // "1".
      Assert.Equal("1", (await Read<JsonElement>(await client.GetAsync($"api/v4/Routes/{route}/state"))).ToString());
      var task = Assert.Single((await Read<JsonElement>(await client.GetAsync($"api/v4/Routes/{route}/tasks"))).EnumerateArray());
      // Once the process runs, its one task is for user 2 and in state 2, and its send date is
      // filled in rather than null.
      Assert.Equal((2, 2), (task.GetProperty("state").GetInt32(), task.GetProperty("userId").GetInt32()));
      Assert.Equal(JsonValueKind.String, task.GetProperty("dateSend").ValueKind);
   }

   [Fact]
   public async Task A_process_made_without_a_typical_route_is_made()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "wf-no-typical");
      // Its object, version 9501, is checked out into another's work project.
      db.Execute(@"insert into dt_objects.versions (id, type_name, product, version) values (9501, 'Деталь', 'P-0007', '1');
         insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) select 9501, 0, id, 1 from md_types.users where name = 'ivanov';
         insert into dt_checkout.projects (id, id_user) values (9501, null); insert into dt_checkout.objects (id_version, id_project) values (9501, 9501)");

      // This process is made directly for version 9501, with no typical route behind it.
      var route = await Read<int>(await client.PostAsJsonAsync("api/v4/Routes", new { routeName = "Approve P-0007", objectId = 9501, dbName = "" }));

      var info = await Read<JsonElement>(await client.GetAsync($"api/v4/Routes/{route}"));
      // objectLocked reads 2 for the version that was checked out into the project inserted above.
      Assert.Equal(("Approve P-0007", 2), (info.GetProperty("name").GetString(), info.GetProperty("objectLocked").GetInt32()));
   }

   [Fact]
   public async Task A_process_made_from_a_typical_route_keeps_its_multitasks_executors()
   {
      // Both executors must exist as users; on conflict do nothing lets the insert pass when the
      // shared database already holds them.
      db.Execute("insert into md_types.users (id, name) values (901, 'kuznetsov'), (902, 'sidorov') on conflict do nothing");
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "wf-multitask");
      var typical = (await Read<JsonElement>(await client.PostAsJsonAsync("api/v5/TypicalRoutes", new { name = "Проверка" }))).GetProperty("id").GetInt32();
      var multitask = await Read<int>(await client.PostAsJsonAsync("api/v4/Workflow/create-multi-task", new { routeId = typical, task = "Проверка", isActive = true }));
      var executors = new[] { new { executor = new { userId = 901 } }, new { executor = new { userId = 902 } } };
      (await client.PostAsJsonAsync($"api/v4/RouteTasks/multitasks/{multitask}/properties", new { executorsSection = new { addExecutors = executors } })).EnsureSuccessStatusCode();

      var route = await Read<int>(await client.PostAsJsonAsync($"api/v4/Routes/by-typical/{typical}", new { routeName = "Проверка чертежа", objectId = 0, dbName = "" }));
      // The process holds exactly one item, the copy of the multitask, and the executors are read
      // through that copy's id.
      var copy = Assert.Single(await Read<JsonElement[]>(await client.GetAsync($"api/v4/Routes/{route}/items"))).GetProperty("id").GetInt32();

      // The copy lists both executors in the order they were added to the typical multitask.
      Assert.Equal([901, 902], (await Read<Executor[]>(await client.GetAsync($"api/v4/RouteTasks/multitasks/{copy}/executors"))).Select(e => e.UserId));
      // A process built this way reports no scheme errors.
      Assert.Empty(await Read<JsonElement[]>(await client.GetAsync($"api/v4/Routes/{route}/scheme-errors")));
   }
}
