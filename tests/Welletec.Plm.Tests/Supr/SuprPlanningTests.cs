/*
 * Tests the planning routes through the program's real host. Each test logs in with its own
 * session name on the class's shared database, then creates tasks, work, links, plans and bindings
 * through POSTs to api/v1/Supr and reads the JSON back into private records. Post asserts success
 * and returns the body text, while Fails expects status 500 and returns the message. Read sends a
 * GET when it has no body and a POST otherwise. Rows seeded straight into the database use high
 * ids or "on conflict do nothing" so they can sit beside other tests' data.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Supr;

/// <summary>
/// The supervision's planning through api/v1-2/Supr after a login (WorkFlow/SuprSystem.Planning.cs): tasks of objects, work,
/// links, templates, plans and milestones, conflicts, process bindings; and api/RouteItems' attached object kinds.
/// </summary>
public sealed class SuprPlanningTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>, IDisposable
{
   /// <summary>
   /// xUnit makes a new instance for each test, so each test gets its own factory, disposed in
   /// Dispose. The database is shared through IClassFixture.
   /// </summary>
   private readonly AppServerStart.AppServerFactory factory = ProgramSession.Factory(db);

   /// <summary>
   /// The web defaults match property names case-insensitively, so the records read the camelCase
   /// JSON.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   /// <summary>
   /// Only these columns of a task row are read; any other JSON properties are ignored.
   /// </summary>
   private record Row(int IdTask, string Topic, int State, int Milestone, int IsPlan, int IsArchived, DateTime Start, DateTime Finish,
      double PlanWork, double Work, int BpId);

   private record ObjectTask(int ObjectId, int StereoType, int IdTask);

   private record WorkEntry(string Comment, double Work, string Username);

   private record Link(int IdLink, int SourceTaskId, int IdTask);

   private record Failed(int TaskId, int Milestone);

   private record Template(long Size, int Access);

   private record TemplateContent(byte[] Content);

   private record StageKinds(int IdTask, int IdRoute, bool RouteObject, bool RouteAttachments, bool TaskAttachments);

   public void Dispose() => factory.Dispose();

   private Task<HttpClient> Login(string session) => ProgramSession.LoginAsync(db, factory, session);

   private static async Task<string> Post(HttpClient client, string action, object body)
   {
      var response = await client.PostAsJsonAsync("api/v1/Supr/" + action, body);
      var text = await response.Content.ReadAsStringAsync();
      // The response body becomes the failure message, so a failed call shows the server's text.
      Assert.True(response.IsSuccessStatusCode, text);
      return text;
   }

   private static async Task<string> Fails(HttpClient client, string action, object body)
   {
      var response = await client.PostAsJsonAsync("api/v1/Supr/" + action, body);
      // Rule violations come back as 500 with the reason in the body, which callers match by a
      // phrase.
      Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
      return await response.Content.ReadAsStringAsync();
   }

   private static async Task<T> Read<T>(HttpClient client, string action, object body = null) => JsonSerializer.Deserialize<T>(
      body is null ? await client.GetStringAsync("api/v1/Supr/" + action) : await Post(client, action, body), Json);

   /// <summary>
   /// The new task's id is the plain body text. parentId 0 creates a top-level task, and the author
   /// is always user 1.
   /// </summary>
   private static async Task<int> NewTask(HttpClient client, string topic, string start, string finish, int parentId = 0) =>
      int.Parse(await Post(client, "new-task", new
      {
         ParentId = parentId, Topic = topic, Description = "", AuthorId = 1, PlanDuration = 8.0, PlanStartDate = start, PlanFinishDate = finish
      }));

   /// <summary>
   /// Mode 2 with an empty attribute list must return exactly one row for the id.
   /// </summary>
   private static async Task<Row> GetTask(HttpClient client, int id) =>
      Assert.Single(await Read<Row[]>(client, "get-task-mode-2", new { TaskId = id, AttrList = Array.Empty<string>() }));

   private static Task<Link[]> Links(HttpClient client, int id, int direction, int full) =>
      Read<Link[]>(client, "get-links-mode-1", new { TaskId = id, Direction = direction, Full = full, AttrList = Array.Empty<string>() });

   private static Task<int> Exists(HttpClient client, string which, int prior, int succ) =>
      Read<int>(client, $"get-exist-{which}?idTaskPrior={prior}&idTaskSucc={succ}");

   [Fact]
   public async Task The_tasks_of_an_object_are_those_with_its_attachment()
   {
      var client = await Login("supr-objects");
      var id = await NewTask(client, "Чертёж вала", "2026-12-14T09:00:00", "2026-12-15T18:00:00");
      await NewTask(client, "Другое", "2026-12-14T09:00:00", "2026-12-15T18:00:00");
      // Only the first task gets an attachment, pointing at object 4711 with type 2.
      await Post(client, "new-task-attachment", new { TaskId = id, Url = "", AttachmentName = "Вал", Type = 2, IdObjects = 4711 });

      // Object 4712 has no task, so one row comes back. Its StereoType is the attachment's Type.
      Assert.Equal(new ObjectTask(4711, 2, id), Assert.Single(await Read<ObjectTask[]>(client, "get-tasks-by-objects?objectList=4711,4712&mode=1")));
      Assert.Equal(id, Assert.Single(await Read<ObjectTask[]>(client, "get-tasks-by-object-id?objectId=4711&mode=0")).IdTask);
   }

   [Fact]
   public async Task The_work_done_on_a_task_adds_up_to_its_actual_work_beside_the_planned_one()
   {
      var client = await Login("supr-work");
      var id = await NewTask(client, "Расчёт", "2026-12-14T09:00:00", "2026-12-18T18:00:00");
      await Post(client, "set-plan-work", new { TaskId = id, PlanWork = 16.0 });
      // new-task-work returns the new entry's id, which the update and delete below use. The
      // update raises this entry's hours from 3.5 to 4.0.
      var first = int.Parse(await Post(client, "new-task-work", new { TaskId = id, Date = "2026-12-14T00:00:00", Work = 3.5, Comment = "Эскиз" }));
      await Post(client, "new-task-work", new { TaskId = id, Date = "2026-12-15T00:00:00", Work = 2.0, Comment = "Нагрузки" });
      await Post(client, "update-task-work", new { Id = first, Date = "2026-12-14T00:00:00", Work = 4.0, Comment = "Эскиз" });
      var list = await Read<WorkEntry[]>(client, $"get-task-work-list?taskId={id}");
      // Read before the delete: actual work is 4.0 + 2.0 = 6.0, beside the planned 16.0.
      var task = await GetTask(client, id);
      // A JSON body is needed, so the DELETE is sent through SendAsync. Its status is not checked;
      // the read afterwards shows Work back at 2.0.
      await client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, "api/v1/Supr/delete-task-work") { Content = JsonContent.Create(new { Id = first }) });

      Assert.Equal(new[] { new WorkEntry("Эскиз", 4.0, "ivanov"), new WorkEntry("Нагрузки", 2.0, "ivanov") }, list);
      Assert.Equal((16.0, 6.0), (task.PlanWork, task.Work));
      Assert.Equal(2.0, (await GetTask(client, id)).Work);
   }

   [Fact]
   public async Task Two_linked_tasks_are_each_others_prior_and_next_and_no_link_closes_a_cycle_or_joins_a_task_to_its_parent()
   {
      var client = await Login("supr-links");
      var a = await NewTask(client, "Эскиз", "2026-12-14T09:00:00", "2026-12-15T18:00:00");
      var b = await NewTask(client, "Проект", "2026-12-16T09:00:00", "2026-12-18T18:00:00");
      var parent = await NewTask(client, "Изделие", "2026-12-14T09:00:00", "2026-12-18T18:00:00");
      var child = await NewTask(client, "Деталь", "2026-12-14T09:00:00", "2026-12-15T18:00:00", parent);
      var link = int.Parse(await Post(client, "new-link", new { PriorTaskId = a, SuccTaskId = b, LinkType = 1, Lag = 0, DateLag = "2026-12-14T00:00:00" }));

      // From a in direction 0 the link shows a as source and b as IdTask. From b in direction 1 it
      // shows b as source and a as IdTask.
      Assert.Equal(new Link(link, a, b), Assert.Single(await Links(client, a, 0, 1)));
      Assert.Equal(new Link(link, b, a), Assert.Single(await Links(client, b, 1, 0)));
      Assert.Equal((1, 0), (await Exists(client, "prior", a, b), await Exists(client, "prior", b, a)));
      Assert.Equal((1, 0), (await Exists(client, "parent", parent, child), await Exists(client, "parent", a, b)));
      // With a link a→b in place, b→a would close a cycle. A link from a parent to its own child
      // is refused as well.
      Assert.Contains("замкнула бы цикл", await Fails(client, "new-link", new { PriorTaskId = b, SuccTaskId = a }));
      Assert.Contains("входит в другое", await Fails(client, "new-link", new { PriorTaskId = parent, SuccTaskId = child }));
      await Post(client, "delete-link", new { LinkId = link });
      Assert.Empty(await Links(client, a, 2, 1));
   }

   [Fact]
   public async Task The_templates_an_administrator_saves_are_read_back()
   {
      var client = await Login("supr-templates");
      // Until the flag below is set the save is refused. The same client is allowed afterwards
      // without logging in again.
      Assert.Contains("только администратор", await Fails(client, "set-task-templates-content", new { Content = new byte[] { 1 } }));
      db.Execute("update md_types.users set is_admin = 1 where name = 'ivanov'");
      await Post(client, "set-task-templates-content", new { Content = new byte[] { 7, 8, 9 } });

      // Size is the byte count of the saved content, 3 here.
      Assert.Equal(new Template(3, 1), Assert.Single(await Read<Template[]>(client, "get-task-templates-info")));
      Assert.Equal(new byte[] { 7, 8, 9 }, Assert.Single(await Read<TemplateContent[]>(client, "get-task-templates-content")).Content);
   }

   [Fact]
   public async Task A_plan_with_a_reached_milestone_is_listed_until_archived_and_the_milestone_takes_no_work()
   {
      var client = await Login("supr-plan");
      // The plan's author must exist as a user; the insert is skipped if the row is already there.
      db.Execute("insert into md_types.users (id, name) values (731, 'planner') on conflict do nothing");
      var plan = int.Parse(await Post(client, "new-plan", new
      {
         PlanName = "Выпуск КД", Description = "", AuthorId = 731, PlanDuration = 40.0, PlanStartDate = "2026-12-14T09:00:00",
         PlanFinishDate = "2026-12-25T18:00:00"
      }));
      var milestone = int.Parse(await Post(client, "new-milestone",
         new { ParentId = plan, Topic = "КД выпущена", Description = "", AuthorId = 731, PlanStartDate = "2026-12-25T18:00:00" }));
      // Sets the milestone to state 4; the read below shows a Finish equal to its Start.
      await Post(client, "set-state-milestone", new { IdTask = milestone, TaskState = 4, Comment = "Выпущена" });
      var reached = await GetTask(client, milestone);
      var plans = new { UserId = 731, InitiatorRole = 1, StateList = Array.Empty<int>() };
      // The plan is listed for its author with InitiatorRole 1 and an empty state list, before it
      // is archived.
      var listed = await Read<Row[]>(client, "get-plan-list-mode-1", plans);
      await Post(client, "set-plan-archive", new { TaskId = plan, Extract = false });
      // The v2 route answers 400 and lists only the tasks it refused: the milestone, flagged as
      // such. The plan is not in that list.
      var work = await client.PostAsJsonAsync("api/v2/Supr/set-actual-work-to-tasks", new { TaskIds = new[] { milestone, plan }, Work = 1.0 });

      Assert.Equal((4, 1, 0, reached.Start), (reached.State, reached.Milestone, reached.IsPlan, reached.Finish));
      Assert.Equal((plan, 1), (Assert.Single(listed).IdTask, listed[0].IsPlan));
      Assert.Empty(await Read<Row[]>(client, "get-plan-list-mode-1", plans));
      Assert.Equal(HttpStatusCode.BadRequest, work.StatusCode);
      var failed = Assert.Single(await work.Content.ReadFromJsonAsync<Failed[]>(Json));
      Assert.Equal((milestone, 1), (failed.TaskId, failed.Milestone));
      // Setting a milestone state on a task that is not a milestone fails.
      Assert.Contains("не является вехой", await Fails(client, "set-state-milestone", new { IdTask = plan, TaskState = 2, Comment = "" }));
   }

   [Fact]
   public async Task A_workers_task_whose_planned_period_overlaps_another_of_his_is_in_resource_conflict_with_it()
   {
      var client = await Login("supr-conflict");
      db.Execute("insert into md_types.users (id, name) values (732, 'sidorov') on conflict do nothing");
      var ids = new List<int>();
      // All three tasks go to worker 732. The first (days 14–16) and second (16–17) share day 16,
      // while the third (20–21) overlaps neither.
      foreach (var (start, finish) in new[] { ("14T09", "16T18"), ("16T09", "17T18"), ("20T09", "21T18") })
      {
         ids.Add(await NewTask(client, "Сборка", $"2026-12-{start}:00:00", $"2026-12-{finish}:00:00"));
         await Post(client, "set-worker", new { TaskId = ids[^1], WorkerId = 732 });
      }

      // The first task's conflicts are only the second task; the third task has none.
      Assert.Equal(new[] { ids[1] }, (await Read<Row[]>(client, $"check-resource-conflict?taskId={ids[0]}")).Select(r => r.IdTask));
      Assert.Empty(await Read<Row[]>(client, $"check-resource-conflict?taskId={ids[2]}"));
   }

   [Fact]
   public async Task A_task_bound_to_a_process_is_its_related_task_until_unbound()
   {
      var client = await Login("supr-process");
      db.Execute("insert into dt_wf.routes (id, name, wf_state) values (9301, 'Согласование', 1)");
      var id = await NewTask(client, "Согласовать", "2026-12-14T09:00:00", "2026-12-15T18:00:00");
      await Post(client, "bind-wf-process", new { TaskId = id, BPID = 9301 });
      // The process's related task is the bound task, and the task row's BpId names the process.
      var (related, bound) = (await Read<int>(client, "get-related-task?bpId=9301"), (await GetTask(client, id)).BpId);
      var other = await NewTask(client, "Другое", "2026-12-14T09:00:00", "2026-12-15T18:00:00");

      Assert.Equal((id, 9301), (related, bound));
      // A process binds to one task at most, so a second task is refused.
      Assert.Contains("уже связан", await Fails(client, "bind-wf-process", new { TaskId = other, BPID = 9301 }));
      // Unbinding returns the former process id, and afterwards the process has no related task.
      Assert.Equal(9301, int.Parse(await Post(client, "unbind-wf-process", new { TaskId = id })));
      Assert.Equal(0, await Read<int>(client, "get-related-task?bpId=9301"));
   }

   [Fact]
   public async Task Work_on_an_unknown_task_answers_that_it_does_not_exist()
   {
      var client = await Login("supr-unknown");
      var answer = await Fails(client, "new-task-work", new { TaskId = 987654, Date = "2026-12-14T00:00:00", Work = 1.0, Comment = "" });
      // The message names the unknown task id.
      Assert.Contains("Задание 987654 не существует", answer);
   }

   [Fact]
   public async Task A_stages_attached_object_kinds_tell_its_process_object_and_the_documents_of_the_process_and_the_stage()
   {
      var client = await Login("route-kinds");
      // Route 9302 has pdm_id 5, so both of its stages report a process object. Only stage 9312
      // has a document in stage_docs. No documents of the route itself are seeded.
      db.Execute("""
         insert into dt_wf.routes (id, name, pdm_id) values (9302, 'Проверка', 5);
         insert into dt_wf.stages (id, id_route) values (9311, 9302), (9312, 9302);
         insert into dt_wf.stage_docs (id_stage, id_version) values (9312, 5);
         """);

      // The id list contains a space after the comma. Results come in the order of the ids given.
      Assert.Equal(new[] { new StageKinds(9311, 9302, true, false, false), new StageKinds(9312, 9302, true, false, true) },
         JsonSerializer.Deserialize<StageKinds[]>(await client.GetStringAsync("api/RouteItems/get-stage-attached-object-kinds?stageIds=9311, 9312"), Json));
   }
}
