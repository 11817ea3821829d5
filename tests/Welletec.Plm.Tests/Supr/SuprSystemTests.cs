/*
 * Checks the supervision task rules by calling ISuprContract directly as a given user through the
 * shared WorkflowSystemsFixture. NewTask builds every task with the same fixed plan, and Supr
 * opens a call as one user and hands over the contract together with the scope's service provider.
 * Each test inserts the users it needs, builds a small task tree inside one call, and returns the
 * values it read so the asserts run after the call. The tests cover worker assignment and the task
 * state, state changes with their history, deletion of subtrees, the navigator's unreceived count,
 * user replacement, project lists and search, and bulk operations with their error rows.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;
using Welletec.Plm.AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.Navigator;
using Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.Supr;

/// <summary> The rules of the supervision's tasks (WorkFlow/SuprSystem on Database/workflowsupr.sql). </summary>
public sealed class SuprSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// Creates a task under parentId at position 0, with author authorId (user 1 by default) and a
   /// plan that finishes one day after it starts; every other argument is null or zero. Returns the
   /// new task id.
   /// </summary>
   private static int NewTask(ISuprContract supr, int parentId, string topic, int authorId = 1) =>
      supr.suNewTask(parentId, 0, topic, null, authorId, 1, new DateTime(2026, 12, 14), new DateTime(2026, 12, 15), null, 0, null, null, 0, 0, 0, 0, 0, 0);

   /// <summary>
   /// Runs the callback as userId through fixture.Call and resolves ISuprContract from the provider
   /// that the call supplies; the same provider is passed on so a test can resolve other contracts.
   /// </summary>
   private T Supr<T>(int userId, Func<ISuprContract, IServiceProvider, T> call) =>
      fixture.Call(userId, sp => call(sp.GetRequiredService<ISuprContract>(), sp));

   [Fact]
   public void A_task_is_assigned_with_its_first_worker_and_new_again_without_its_last()
   {
      // on conflict do nothing keeps the insert from failing if these users already exist in the
      // fixture's database.
      fixture.Database.Execute("insert into md_types.users (id, name) values (11, 'w11'), (12, 'w12') on conflict do nothing");
      var states = Supr(1, (supr, _) =>
      {
         var id = NewTask(supr, 0, "Задание");
         // Local function that re-reads the task in mode 1 on each call, so every state is sampled
         // at that exact point.
         int State() => supr.suGetTask(id, 1).ReadToEnumerable<GetTaskMode1OutputDto>().Single().State;
         supr.suSetWorker(id, 11, false, 0, 0);
         supr.suSetWorker(id, 12, false, 0, 0);
         var assigned = State();
         supr.suFireWorker(id, 11);
         var oneLeft = State();
         supr.suFireWorker(id, 12);
         return (assigned, oneLeft, State());
      });
      // Expected (1, 1, 0): the state is 1 with two workers, still 1 while worker 12 remains, and
      // 0 once the last worker is fired.
      Assert.Equal((1, 1, 0), states);
   }

   [Fact]
   public void In_process_starts_a_task_and_completed_finishes_it_with_the_comment_in_its_history()
   {
      var (started, finished, history) = Supr(1, (supr, _) =>
      {
         var id = NewTask(supr, 0, "Расчёт");
         supr.suSetState(id, (int)TaskStates.InProcess, 0, null);
         var started = supr.suGetTask(id, 2).ReadToEnumerable<GetTaskMode2OutputDto>().Single();
         // The 3 passed here comes back as the finished task's Duration of 3.0, and the text
         // becomes the comment found in its history.
         supr.suSetState(id, (int)TaskStates.Completed, 3, "Сделано");
         var finished = supr.suGetTask(id, 2).ReadToEnumerable<GetTaskMode2OutputDto>().Single();
         // The last history row is taken as the change made by the completion; its id and
         // ChangedSubj select the content row.
         var change = supr.suGetTaskHistory(id, 0).ReadToEnumerable<GetTaskHistoryOutputDto>().Last();
         return (started, finished, supr.suGetTaskHistoryContent(change.IdTaskHistory, change.ChangedSubj)
            .ReadToEnumerable<GetTaskHistoryContentMode2OutputDto>().Single());
      });
      // InProcess stamps a start time, and the next assert checks that completing the task keeps
      // the same Start.
      Assert.True(started.Start > DateTime.MinValue);
      Assert.Equal((4, 100, 3.0, started.Start), (finished.State, finished.Completion, finished.Duration, finished.Start));
      Assert.Equal((4, "Сделано"), (history.NewTaskState, history.Comment));
   }

   [Fact]
   public void Deleting_a_task_hands_its_subtasks_to_its_parent_unless_they_go_with_it()
   {
      var (root, kept, gone, deleted) = Supr(1, (supr, _) =>
      {
         var root = NewTask(supr, 0, "Проект");
         var middle = NewTask(supr, root, "Этап");
         var leaf = NewTask(supr, middle, "Работа");
         // Deleting middle without the second flag returns one row per affected task, mapped to
         // (is it leaf, parent id, sign).
         var kept = supr.suDeleteTask(middle).ReadToEnumerable<DeleteTaskOutputDto>().Select(r => (r.Id == leaf, r.IdParent, r.Sign)).ToList();
         var leafParent = supr.suGetTask(leaf, 1).ReadToEnumerable<GetTaskMode1OutputDto>().Single().IdParent;
         // true deletes root together with its subtree; the returned ids are sorted before they
         // are compared.
         var gone = supr.suDeleteTask(root, true).ReadToEnumerable<DeleteTaskOutputDto>().Select(r => r.Id).Order().ToList();
         var deleted = supr.suGetDeletedTasks().ReadToEnumerable<GetDeletedTasksOutputDto>().Select(d => d.IdTask).ToList();
         Assert.Equal(root, leafParent);
         // Counts how many of the three ids appear in the deleted-tasks list.
         return (root, kept, gone, deleted.Intersect([root, middle, leaf]).Count());
      });
      // The deleted task (sign 1) and its sub-task handed to its parent (sign 0); then the root with that sub-task.
      Assert.Equal([(false, root, 1), (true, root, 0)], kept);
      // Two rows: root and leaf, because middle was already deleted.
      Assert.Equal(2, gone.Count);
      // All three tasks, including middle from the first deletion, are listed as deleted.
      Assert.Equal(3, deleted);
   }

   [Fact]
   public void The_navigator_counts_a_workers_new_tasks_until_he_marks_them_received()
   {
      fixture.Database.Execute("insert into md_types.users (id, name) values (21, 'w21') on conflict do nothing");
      // User 1 creates the task and makes user 21 its worker, so the second call can see it from
      // the worker's side.
      var id = Supr(1, (supr, _) => { var id = NewTask(supr, 0, "Новое"); supr.suSetWorker(id, 21, false, 0, 0); return id; });
      var (count, newTasks, after, newAfter) = Supr(21, (supr, sp) =>
      {
         var navigator = sp.GetRequiredService<INavigatorContract>();
         // Reads the caller's number of unreceived tasks; the caller here is user 21.
         int Count() => navigator.GetUnreceivedTasksQuant(1).ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().Single().Quantity;
         var count = Count();
         var newTasks = supr.suGetNewTasks(21, 1).ReadToEnumerable<GetNewTasksMode1OutputDto>().Select(t => t.IdTask).ToList();
         navigator.SetReceivedTasks([id], 1);
         return (count, newTasks, Count(), supr.suGetNewTasks(21, 1).ReadToEnumerable<GetNewTasksMode1OutputDto>().Count());
      });
      // One unreceived task before marking and none after; once received, the task also leaves
      // suGetNewTasks.
      Assert.Equal((1, 0, 0), (count, after, newAfter));
      Assert.Equal([id], newTasks);
   }

   [Fact]
   public void A_missing_users_unfinished_tasks_are_listed_for_his_replacement()
   {
      fixture.Database.Execute("insert into md_types.users (id, name) values (31, 'w31') on conflict do nothing");
      var tasks = Supr(1, (supr, sp) =>
      {
         var open = NewTask(supr, 0, "Открытое");
         var done = NewTask(supr, 0, "Закрытое");
         supr.suSetWorker(open, 31, false, 0, 0);
         supr.suSetWorker(done, 31, false, 0, 0);
         supr.suSetState(done, (int)TaskStates.Completed, 0, null);
         // Looks the user up by login "w31" and reads the tasks listed for a replacement;
         // Description carries each task's topic.
         return sp.GetRequiredService<IUserReplacementContract>().GetTasksOfUser("w31", "").ReadToEnumerable<GetTasksOfUserOutputDto>()
            .Select(t => t.Description).ToList();
      });
      // Only the open task is listed; the one set to Completed is left out even though user 31 is
      // still its worker.
      Assert.Equal(["Открытое"], tasks);
   }

   [Fact]
   public void Projects_lists_and_search_follow_the_users_part_in_the_tasks()
   {
      // suUpdateTaskAttrValue sets an attribute by name, so the attribute row must exist before
      // the call.
      fixture.Database.Execute("""
         insert into md_types.users (id, name, fullname) values (41, 'w41', 'Сидоров'), (42, 'w42', 'Козлов') on conflict do nothing;
         insert into md_tasks.attributes (name, attr_type) values ('Шифр', 0) on conflict do nothing;
         """);
      var (ids, lists) = Supr(42, (supr, _) =>
      {
         var project = NewTask(supr, 0, "Изделие", 42);
         var other = NewTask(supr, 0, "Другое", 42);
         var task = NewTask(supr, project, "Сборка", 42);
         // Worker 41 is added with the trusted flag set.
         supr.suSetWorker(task, 41, true, 0, 0);
         supr.suUpdateTaskAttrValue(task, "Шифр", "А-1");
         // An attribute name with no row in md_tasks.attributes makes the update throw.
         Assert.ThrowsAny<Exception>(() => supr.suUpdateTaskAttrValue(task, "Нет такого", "1"));
         int[][] lists =
         [
            supr.suGetProjects(41, "0,1", 0).ReadToEnumerable<GetProjectsOutputDto>().Select(p => p.IdTask).ToArray(),
            supr.suGetOutcomingTasks(42, [1], 1).ReadToEnumerable<GetOutcomingTasksMode1OutputDto>().Select(t => t.IdTask).ToArray(),
            supr.suFindTasksSimple("сидор", false, false, true, false, false, [project, other], 1, null)
               .ReadToEnumerable<GetTaskMode1OutputDto>().Select(t => t.IdTask).ToArray(),
            supr.suGetTasksAttrValues([task], null).ReadToEnumerable<GetTasksAttrValuesOutputDto>()
               .Where(a => a.AttrValue == "А-1").Select(a => a.IdTask).ToArray(),
            supr.suSetTasksStates([new TaskAndState { TaskId = task, TaskState = TaskStates.InProcess }, new TaskAndState { TaskId = -5 }])
               .ReadToEnumerable<SetTasksStatesOutputDto>().Select(e => e.TaskId).ToArray()
         ];
         return ((project, task), lists);
      });
      // Expected in order: user 41's projects give the root above his task; author 42's outgoing
      // list gives only the task that has a worker; the search text, a lowercase part of worker
      // 41's full name, finds the task under the two given roots; the attribute value matches the
      // task; the bulk state change reports only the unknown id -5.
      Assert.Equal([[ids.project], [ids.task], [ids.task], [ids.task], [-5]], lists);
   }

   [Fact]
   public void A_task_moves_in_the_tree_but_not_under_itself_and_bulk_changes_report_the_tasks_they_could_not_change()
   {
      fixture.Database.Execute("insert into md_types.users (id, name) values (51, 'w51'), (52, 'w52') on conflict do nothing");
      var (parent, failed, workers, subscribers) = Supr(1, (supr, _) =>
      {
         var a = NewTask(supr, 0, "А");
         var b = NewTask(supr, a, "Б");
         // The first argument is the new parent: b first moves to the top level (0), and then a
         // moves under b.
         supr.suUpdateWBS(0, b, 0);
         supr.suUpdateWBS(b, a, 0);
         // A parent that does not exist (9999) is rejected.
         Assert.ThrowsAny<Exception>(() => supr.suUpdateWBS(9999, a, 0));
         // a is now under b, so putting b under a would make a loop and throws.
         Assert.ThrowsAny<Exception>(() => supr.suUpdateWBS(a, b, 0));
         Assert.ThrowsAny<Exception>(() => NewTask(supr, -1, "В"));
         // Bulk assignment returns rows only for the tasks it could not change, here the id -1.
         var failed = supr.suSetWorkerToTasks([a, -1], 51, true, null, null).ReadToEnumerable<SetWorkerToTasksOutputDto>().Select(e => e.TaskId).ToList();
         var subscribers = supr.suSetSubscribersToTasks([a, b], [new Subscriber { SubscriberId = 52, IsTrusted = true }])
            .ReadToEnumerable<SetSubscribersToTasksOutputDto>().Count();
         return (supr.suGetTask(a, 1).ReadToEnumerable<GetTaskMode1OutputDto>().Single().IdParent == b, failed,
            supr.suGetWorkers(a).ReadToEnumerable<GetWorkersOutputDto>().Select(w => (w.IdWorker, w.IsTrusted)).ToList(),
            subscribers + supr.suGetSubscribers(b).ReadToEnumerable<GetSubscribersOutputDto>().Count());
      });
      Assert.True(parent);
      Assert.Equal([-1], failed);
      // The trusted flag comes back as 1.
      Assert.Equal([(51, 1)], workers);
      // The rows returned by the bulk subscribe plus the subscribers read back for b add up to 1.
      Assert.Equal(1, subscribers);
   }
}
