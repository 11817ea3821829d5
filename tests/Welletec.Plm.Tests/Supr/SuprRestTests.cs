/*
 * Drives the task workflow end to end over HTTP. A logged-in client creates a task, makes user 700
 * its worker, reads that user's incoming list, sets the task to state 4, and then checks that the
 * task moved from the incoming list to the completed list. The private Task record mirrors the
 * rows the tasks endpoints return, so each whole row can be compared by value.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Supr;

/// <summary> The supervision's tasks through the program's REST API (api/v1/Supr, api/tasks on WorkFlow/SuprSystem) after a login. </summary>
public sealed class SuprRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Positional record, so Assert.Equal compares all seven fields. It hides
   /// System.Threading.Tasks.Task inside this class, which is why the test method spells that type
   /// out in full.
   /// </summary>
   private record Task(int Id, string Topic, int State, int IdWorker, string WorkerName, string AuthorName, int Completion);

   [Fact]
   public async System.Threading.Tasks.Task A_task_given_to_a_user_is_in_his_list_until_he_finishes_it()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "supr-rest");
      // User 700 is inserted only after login, so the WorkerId sent to set-worker refers to an
      // existing user row.
      db.Execute("insert into md_types.users (id, name, fullname) values (700, 'petrov', 'Петров П.П.')");
      // Web defaults read camelCase JSON names case-insensitively into the record's properties.
      var web = new JsonSerializerOptions(JsonSerializerDefaults.Web);

      var created = await client.PostAsJsonAsync("api/v1/Supr/new-task", new
      {
         ParentId = 0, ChildPos = 0, Topic = "Проверить чертёж", Description = "Лист 2", AuthorId = 1, PlanDuration = 8.0,
         PlanStartDate = "2026-12-14T09:00:00", PlanFinishDate = "2026-12-15T18:00:00", Priority = 1, TaskState = 0
      });
      var id = await created.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<int>();
      (await client.PostAsJsonAsync("api/v1/Supr/set-worker", new { TaskId = id, WorkerId = 700 })).EnsureSuccessStatusCode();

      // Read before the state change, so it captures the task while it is still open.
      var incoming = await client.GetFromJsonAsync<Task[]>("api/tasks/incoming?userId=700", web);
      (await client.PutAsJsonAsync("api/tasks/set-state", new { taskId = id, state = 4, comment = "Готово" })).EnsureSuccessStatusCode();

      // State 1 follows the worker assignment and completion is still 0; the author name is that
      // of user 1, the AuthorId sent to new-task.
      Assert.Equal(new Task(id, "Проверить чертёж", 1, 700, "petrov", "ivanov", 0), Assert.Single(incoming));
      Assert.Empty(await client.GetFromJsonAsync<Task[]>("api/tasks/incoming?userId=700", web));
      var done = Assert.Single(await client.GetFromJsonAsync<Task[]>("api/tasks/completed?userId=700", web));
      // Setting state 4 also brings completion to 100.
      Assert.Equal((id, 4, 100), (done.Id, done.State, done.Completion));
   }
}
