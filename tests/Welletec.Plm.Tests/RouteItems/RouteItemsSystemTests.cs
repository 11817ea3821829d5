/*
 * Tests IRouteItemsContract against a database shared with the other tests: processes, stages,
 * arrows, multitasks, sub-processes, variables, documents, task lists, attributes and waits. Each
 * test first writes its process row directly with Route, then resolves the contract inside
 * fixture.Call as user 1. It builds stages with Stage and reads results back as TableResult rows,
 * which Row reduces to the first one. Route must run before the call, because a stage is inserted
 * into an existing process. Each test uses its own process id (101 to 112) so that rows from
 * different tests stay apart.
 */
using System.Data;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.RouteItems;

/// <summary> The items of the business processes (IRouteItemsContract of the program) built, run and read through its methods. </summary>
public sealed class RouteItemsSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary> A process (typical when asked) owned by ivanov (user 1); petrov is user 2. </summary>
   private int Route(int id, bool typical = false)
   {
      // The users are inserted with "on conflict do nothing", so every test can call Route
      // repeatedly. The assertions depend on user 2 reading back as "petrov" and user 1 as
      // "ivanov".
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.') on conflict do nothing");
      // This insert has no conflict clause, so each process id can be used only once per database.
      // The flag is written as 1 or 0, and owner 1 is ivanov.
      fixture.Database.Execute($"insert into dt_wf.routes (id, name, is_typical, wf_state, id_owner) values ({id}, 'Согласование {id}', {(typical ? 1 : 0)}, 1, 1)");
      return id;
   }

   /// <summary>
   /// Inserts a stage with critical term 2 and the given user as executor; the update in the first
   /// test reads the second argument back as _CRITICALTERM. The new id comes back through the ref
   /// argument, and the cast assumes it is an int.
   /// </summary>
   private static int Stage(IRouteItemsContract system, int route, string task, int? user)
   {
      // A null id makes the call an insert; passing an existing id makes it an update of that
      // stage.
      object id = null;
      system.InsUpdStageIntoBP2(task, 2, null, false, true, null, user, route, false, ref id, null, null, null);
      return (int)id;
   }

   /// <summary>
   /// First throws on an empty result, so a missing row fails the test at this point.
   /// </summary>
   private static DataRow Row(TableResult result) => result.ToDataTable().Rows.Cast<DataRow>().First();

   private static int State(IRouteItemsContract system, int item) => (int)system.GetItemState(item);

   [Fact]
   public void AStageIsAddedChangedAndReadWithItsExecutor()
   {
      var route = Route(101);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         // The stage's executor is user 2, which is why "petrov" is expected below.
         var stage = Stage(system, route, "Проверить чертёж", 2);
         // The ref id holds the existing stage, so the call below updates that stage instead of
         // creating a new one.
         object id = stage;
         // An update keeps what it does not name and the executor it is not given.
         system.InsUpdStageIntoBP2(null, 5, null, null, false, null, null, null, null, ref id, null, null, null);
         var info = Row(system.GetInfoAboutStage(stage));
         // The id is unchanged after the update, the task text survives the null argument, the
         // critical term is now 5, and the executor is still user 2.
         Assert.Equal((stage, route, "Проверить чертёж", 5, 0, 2, "petrov"), ((int)id, info["_ID_ROUTE"], info["_TASK"], info["_CRITICALTERM"], info["_ACTUATED"], info["_ID_USER"], info["_USER_NAME"]));

         // Passing nulls and 0 clears the executor, which then reads back as DBNull rather than 0.
         system.SetStageExecutorSimpleEx(stage, null, null, 0, null);
         Assert.Equal(DBNull.Value, Row(system.GetInfoAboutStage(stage))["_ID_USER"]);
         var item = Row(system.GetInfoAboutItem(stage));
         // A stage created through Stage reports item type 1 and state 0, because nothing has
         // started it.
         Assert.Equal((1, 0, route), (item["_ITEM_TYPE"], item["_ITEM_STATE"], item["_ID_ROUTE"]));
         return 0;
      });
   }

   [Fact]
   public void TheRouteRunsAlongItsArrowsAndRollsBack()
   {
      var route = Route(102);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         // All three stages are given to user 1.
         var (first, second, third) = (Stage(system, route, "1", 1), Stage(system, route, "2", 1), Stage(system, route, "3", 1));
         // A null previous item makes the first stage a start item, which GetFirstItems returns
         // below.
         system.AddRouteItemsSeq(null, first, 0);
         system.AddRouteItemsSeq(first, second, 0);
         // The arrow from the second to the third stage is added with kind 2; the other two use
         // kind 0.
         system.AddRouteItemsSeq(second, third, 2);
         system.AddRouteItemsRetSeq(third, first);
         Assert.Equal(first, Row(system.GetFirstItems(route))["_ID_ITEM"]);
         // The return arrow from the third stage to the first appears among the first stage's
         // predecessors with _SEQ_TYPE 1. The short cast shows that this column is read as a
         // 16-bit value.
         Assert.Equal((third, (short)1), ((int)Row(system.GetPrevItems(first))["_ID_ITEM"], (short)Row(system.GetPrevItems(first))["_SEQ_TYPE"]));

         // With 0 as the current item, the start items are started: the first stage reaches state
         // 2 and the second stays at 0.
         system.StartNextStage(route, 0, 2);
         Assert.Equal((2, 0), (State(system, first), State(system, second)));
         // The first call returns 1; repeating the same state 4 on the same stage returns 0.
         Assert.Equal(1, system.SetItemStateSimple(first, 4, 0, 0, "готово"));
         Assert.Equal(0, system.SetItemStateSimple(first, 4, 0, 0, ""));
         // Once the first stage is in state 4, moving on from it starts the second stage.
         system.StartNextStage(route, first, 2);
         system.SetItemStateSimple(second, 4, 0, 0, "");
         // The third stage follows the second only by an "agreed" arrow: a direct transition does not give it.
         system.StartNextStage(route, second, 2);
         Assert.Equal(0, State(system, third));
         // Only with the transition argument 1 does the kind-2 arrow start the third stage and
         // bring it to state 2.
         system.StartNextStage(route, second, 1);
         Assert.Equal(2, State(system, third));

         var path = system.GetStagesOnPath(third, first).ToDataTable().Rows.Cast<DataRow>().Select(r => (int)r["_ID_OPERATION"]);
         // The path from the third stage back to the first lists the stages in forward order:
         // first, second, third.
         Assert.Equal(new[] { first, second, third }, path);
         system.SetItemStateSimple(third, 6, 0, 0, "");
         // The stages to roll back are passed as a semicolon-separated id list. Afterwards the
         // target is active again (2), the stage between is reset to 0, and the third stage keeps
         // state 6.
         system.RollBackStagesSimple(third, first, $"{first};{second};{third}", "вернуть");
         Assert.Equal((2, 0, 6), (State(system, first), State(system, second), State(system, third)));
         // The rollback text is stored as the resolution of the stage returned to.
         Assert.Equal("вернуть", Row(system.GetInfoAboutStage(first))["_RESOLUTION"]);
         // Route 101 belongs to the first test and holds none of these stages, so this call is
         // expected to throw.
         Assert.ThrowsAny<Exception>(() => system.RollBackStages(101, third, first, "", ""));
         return 0;
      });
   }

   [Fact]
   public void AMultitaskIsDecidedByItsQuorum()
   {
      var route = Route(103);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         // Two of three must agree.
         var task = system.CreateMultiTask(route, "Согласовать", null, null, 0, 1, null, 0, 2, 0, false, 0);
         // User 1 is added twice and gets two worker ids here, unlike the executor list in the
         // next test, which drops a repeated user.
         var workers = new[] { 1, 2, 1 }.Select(u => system.AddMultiTaskWorker(task, u, null, null)).ToArray();
         // The result is 0 while no worker has decided.
         Assert.Equal(0, system.GetMultiTaskDecisionResult(task));
         system.SetMultiTaskWorkerDecision(workers[0], 2, "нет");
         system.SetMultiTaskWorkerDecision(workers[1], 1, "да");
         // After one decision of 2 and one of 1, the quorum of two is not yet met, so the result
         // stays 0.
         Assert.Equal(0, system.GetMultiTaskDecisionResult(task));
         system.SetMultiTaskWorkerDecision(workers[2], 1, null);
         // The second decision of 1 meets the quorum of two out of three, so the result becomes 1.
         // A null comment is accepted.
         Assert.Equal(1, system.GetMultiTaskDecisionResult(task));

         // 100 percent, one refusal rejects at once.
         system.UpdateMultiTask(task, "Согласовать", null, null, 0, 1, null, 0, 100, 1, true, 0, false);
         // Decision 0 returns the first worker to undecided. At 100 percent, the two existing
         // agreements are then no longer enough, and the result drops back to 0.
         system.SetMultiTaskWorkerDecision(workers[0], 0, "");
         Assert.Equal(0, system.GetMultiTaskDecisionResult(task));
         system.SetMultiTaskWorkerDecision(workers[1], 2, "");
         // A single refusal gives result 2 immediately, even though the first worker is still
         // undecided.
         Assert.Equal(2, system.GetMultiTaskDecisionResult(task));
         var worker = Row(system.GetInfoAboutMultiTaskWorker(workers[1]));
         // The worker row links to the multitask through _ID_STAGE, and the second worker is user
         // 2.
         Assert.Equal((task, route, "petrov", 2), (worker["_ID_STAGE"], worker["_ID_ROUTE"], worker["_USER_NAME"], worker["_DECISION"]));
         return 0;
      });
   }

   [Fact]
   public void DeletingTheLastUndecidedWorkerPerformsTheMultitaskAndGivesTheNextStage()
   {
      var route = Route(104);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         // Unlike the previous test, the multitask is created with 0 in the quorum position.
         var task = system.CreateMultiTask(route, "Согласовать", null, null, 0, 1, null, 0, 0, 0, false, 0);
         var next = Stage(system, route, "Утвердить", 1);
         system.AddRouteItemsSeq(task, next, 0);
         // The multitask is put in state 3 before its executors are set.
         system.SetItemStateSimple(task, 3, 0, 0, "");
         system.UpdateMultitaskProperties(task, new() { ExecutorsSection = new() { AddExecutors = [new() { Executor = new() { UserId = 1 } }, new() { Executor = new() { UserId = 2 } }, new() { Executor = new() { UserId = 2 } }] } });
         var workers = system.GetMultiTaskWorkers(task).ToDataTable().Rows.Cast<DataRow>().Select(r => ((int)r["_ID"], (int)r["_ID_USER"])).ToList();
         // User 2 was listed twice in the executor section, but it appears only once in the worker
         // list.
         Assert.Equal(new[] { 1, 2 }, workers.Select(w => w.Item2));
         // Only the first worker decides, which leaves the second as the only undecided one.
         system.SetMultiTaskWorkerDecision(workers[0].Item1, 1, "да");

         system.UpdateMultitaskProperties(task, new() { ExecutorsSection = new() { DeleteExecutorsIds = [workers[1].Item1] } });
         // Deleting the last undecided worker brings the multitask to state 4 and gives the next
         // stage state 2, without any further call.
         Assert.Equal((4, 2), (State(system, task), State(system, next)));
         // The automatic completion leaves this fixed resolution text on the multitask.
         Assert.Equal("Мультизадание автоматически выполнено после удаления исполнителя", Row(system.GetInfoAboutStage(task))["_RESOLUTION"]);
         return 0;
      });
   }

   [Fact]
   public void ASubProcessStartedFromItsTypicalRouteGetsAProcessOfItsOwn()
   {
      // Process 106 is the template, marked typical, and it holds a single stage.
      var (route, template) = (Route(105), Route(106, typical: true));
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         var stage = Stage(system, route, "Изготовить", 2);
         Stage(system, template, "Сварить", 2);
         system.TransformStageToSubProcessSimple(stage, template);
         // Before the start, the child-process info points at the template itself, which is
         // typical.
         Assert.Equal((template, 1), ((int)Row(system.GetInfoAboutChildProcess(stage))["_ID_ROUTE"], (int)Row(system.GetInfoAboutChildProcess(stage))["_IS_TYPICAL"]));

         // Setting state 3 on the sub-process stage returns the id of a newly created process,
         // which the cast to int reads.
         var child = (int)system.SetItemStateSimple(stage, 3, 0, 0, "");
         var info = Row(system.GetInfoAboutChildProcess(stage));
         // The new process is not typical. It takes its name from the template, its parent is the
         // outer process, and its owner is petrov: the stage's executor, not the outer process's
         // owner ivanov.
         Assert.Equal((child, 0, "Согласование 106", route, "petrov"), ((int)info["_ID_ROUTE"], (int)info["_IS_TYPICAL"], (string)info["_ROUTENAME"], (int)info["_ID_PAR_ROUTE"], (string)info["_OWNERNAME"]));
         Assert.NotEqual(template, child);
         // The copy holds exactly one item, matching the template's single stage.
         Assert.Single(system.GetRouteItems(child).ToDataTable().Rows);
         system.TransformSubProcessToStage(stage);
         // Turning the sub-process back into a stage restores item type 1.
         Assert.Equal(1, Row(system.GetInfoAboutItem(stage))["_ITEM_TYPE"]);
         return 0;
      });
   }

   [Fact]
   public void VariablesAndDocumentsOfAStage()
   {
      var route = Route(107);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         var stage = Stage(system, route, "Проверить", 1);
         system.SetRouteItemVariable(stage, "Решение", "да");
         system.SetRouteItemVariable(stage, "Решение", "нет");
         // The second set overwrites the first value, and a name that was never set reads as null.
         Assert.Equal(("нет", null), (system.GetRouteItemVariable(stage, "Решение"), system.GetRouteItemVariable(stage, "Иное")));

         // One object that cannot be attached (no such stage) does not keep the others out.
         var rows = system.AddStageDocuments(stage, [new object[] { 501, 0 }, new object[] { 502, 501 }]).ToDataTable().Rows.Cast<DataRow>()
            .Select(r => ((int)r["_DOCUMENT_ID"], (int)r["_LINK_ID"], (int)r["_ERRCODE"])).ToList();
         // Each document entry is a pair of document id and link id. Each entry gets a result row
         // with its own _ERRCODE, and here both entries succeed, including the one linked to 501.
         Assert.Equal(new[] { (501, 0, 0), (502, 501, 0) }, rows);
         // For stage -1, the failure is reported as a nonzero _ERRCODE in the row rather than as
         // an exception.
         Assert.NotEqual(0, (int)Row(system.AddStageDocuments(-1, [new object[] { 501, 0 }]))["_ERRCODE"]);
         return 0;
      });
   }

   [Fact]
   public void AUserSeesTheStagesGivenToHimOrHisPostAndTheStagesOfHisProcesses()
   {
      var (route, other) = (Route(108), Route(109));
      // Org unit 801 is a post held by user 2, and process 109 is now owned by user 2.
      fixture.Database.Execute("insert into md_types.org_units (id, type, name) values (801, 1, 'Технолог') on conflict do nothing; " +
         "insert into md_types.position_users (id_position, id_user) values (801, 2) on conflict do nothing; update dt_wf.routes set id_owner = 2 where id = 109");
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         // The post stage has no user executor; the ownerOnly stage lies in process 109 and is
         // given to user 1, so user 2 can see it only as the process owner.
         var (own, post, done, ownerOnly) = (Stage(system, route, "Сам", 2), Stage(system, route, "Должность", null), Stage(system, route, "Сделано", 2), Stage(system, other, "Чужой", 1));
         // The third argument gives the stage to post 801 instead of to a user.
         system.SetStageExecutor(post, null, 801);
         var task = system.CreateMultiTask(route, "Согласовать", null, null, 0, 1, null, 0, 0, 0, false, 0);
         var worker = system.AddMultiTaskWorker(task, 2, null, null);
         // The task-list assertions below depend on these states.
         foreach (var (item, state) in new[] { (own, 2), (post, 3), (done, 4), (ownerOnly, 2), (task, 3) })
            system.SetItemStateSimple(item, state, 0, 0, "");
         // The tests share one database: only this test's two processes count.
         List<int> Mine(TableResult list) =>
            list.ToDataTable().Rows.Cast<DataRow>().Where(r => (int)r["_ID_ROUTE"] is 108 or 109).Select(r => (int)r["_ID_OPERATION"]).ToList();
         // The list is asked for user 2, with the role mask, process mask and mode passed through
         // unchanged.
         List<int> Tasks(sbyte roles, sbyte processes, int mode) =>
            Mine(system.GetTaskListForUser(2, roles, processes, mode));

         // Mode 0 returns the stages given to user 2 directly, through his post, or through his
         // multitask worker; all of them are in state 2 or 3.
         Assert.Equal(new[] { own, post, task }, Tasks(2, 15, 0));
         // Mode 1 returns only the stage in state 4.
         Assert.Equal(new[] { done }, Tasks(2, 15, 1));
         // Role mask 1 with mode 2 returns the stage in the process user 2 owns, even though it is
         // given to user 1.
         Assert.Equal(new[] { ownerOnly }, Tasks(1, 15, 2));
         // Route 108 is active (2), 109 too: a mask of new processes only finds nothing.
         Assert.Empty(Tasks(3, 1, 2));
         system.SetMultiTaskWorkerDecision(worker, 1, "да");
         // Once the worker has decided, the multitask drops out of the list for actor 2, while the
         // other two stages remain.
         Assert.Equal(new[] { own, post }, Mine(system.GetTaskListForActor(2, 0)));
         return 0;
      });
   }

   [Fact]
   public void TheSchemeOfARouteItsReturnTargetsAndThePreviousVisas()
   {
      var route = Route(110);
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         var (first, inactive, last) = (Stage(system, route, "1", 1), Stage(system, route, "2", 2), Stage(system, route, "3", 2));
         // The middle stage is made inactive before the arrows are drawn.
         system.SetStageActuated(inactive, 0);
         system.AddRouteItemsSeq(null, first, 0);
         system.AddRouteItemsSeq(first, inactive, 0);
         system.AddRouteItemsSeq(inactive, last, 0);
         system.AddRouteItemsRetSeq(last, first);
         // The null start arrow reads back with 0 as its previous item, and the return arrow reads
         // back with type 1. The inactive stage still appears in the sequence.
         Assert.Equal(new[] { (0, first, 0), (first, inactive, 0), (inactive, last, 0), (last, first, 1) },
            system.GetItemSequenceOnBP(route).ToDataTable().Rows.Cast<DataRow>().Select(r => ((int)r["_PREV_ITEM_ID"], (int)r["_ITEM_ID"], (int)(short)r["_TYPE"])));
         // The tree numbers only the first and last stages, 1 and 2; the inactive stage is left
         // out.
         Assert.Equal(new[] { (first, 1), (last, 2) }, system.GetRouteTree(route, 1).ToDataTable().Rows.Cast<DataRow>().Select(r => ((int)r["_CHILD_ID"], (int)r["_CHILD_NUMB"])));
         // The first stage, reachable through the return arrow, is a return target of the last
         // stage.
         Assert.Equal(first, Row(system.GetListStageToWhichPossibleReturn(last))["_ID_ITEM"]);

         system.SetItemStateSimple(first, 4, 0, 0, "принято");
         var visa = Row(system.GetPreviousVisas(last));
         // The visa comes from the first stage: its state 4, its executor ivanov, and its
         // resolution.
         Assert.Equal((4, "ivanov", "принято"), ((int)visa["_STATE"], (string)visa["_USERNAME"], (string)visa["_RESOLUTION"]));
         return 0;
      });
   }

   [Fact]
   public void TheAttributeValuesOfStagesAreSetByNameAndReadByIds()
   {
      var route = Route(111);
      // The attributes exist by id; the stages refer to them by name, and the query below selects
      // them by id.
      fixture.Database.Execute("insert into md_tasks.attributes (id, name, attr_type) values (901, 'Цех', 0), (902, 'Срочно', 1) on conflict do nothing");
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         var (a, b) = (Stage(system, route, "a", 1), Stage(system, route, "b", 1));
         system.SetStageAttrValue(a, "Цех", "12", 1);
         // Setting the same attribute again replaces its value, so only "14" remains.
         system.SetStageAttrValue(a, "Цех", "14", 1);
         system.SetStageAttrValue(a, "Срочно", "1", 1);
         system.SetStageAttrValue(b, "Цех", "3", 1);
         // The deleted attribute no longer appears in the result, although its id 902 is asked
         // for.
         system.DelStageAttrValue(a, "Срочно", 1);
         Assert.Equal(new[] { (a, "Цех", "14"), (b, "Цех", "3") }, system.GetStagesAttrValues([a, b], [901, 902]).ToDataTable().Rows.Cast<DataRow>()
            .Select(r => ((int)r["_ID_STAGE"], (string)r["_ATTRNAME"], (string)r["_ATTRVALUE"])));
         // An attribute name that does not exist throws instead of being created.
         Assert.ThrowsAny<Exception>(() => system.SetStageAttrValue(a, "Нет такого", "1", 1));
         return 0;
      });
   }

   [Fact]
   public void AWaitOfARunningProcessIsActiveWhileInProgress()
   {
      var route = Route(112);
      // Description 701 holds its own variables, which the instance below does not replace.
      fixture.Database.Execute("insert into dt_wf.oper_descr (id, name, type, action, variables) values (701, 'Ждать подписи', 1, 'wait()', '<vars/>') on conflict do nothing");
      fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IRouteItemsContract>();
         object wait = null;
         // With a null ref id, the call creates an instance of description 701 in the process and
         // returns its id through wait.
         system.InsUpdOpInstance(701, 1, "<vars a=\"1\"/>", route, ref wait);
         var info = Row(system.GetInfoAboutOperation((int)wait));
         // The instance takes its name from the description, keeps its own variables, is flagged
         // as a wait, and has item type 6.
         Assert.Equal(("Ждать подписи", 1, "<vars a=\"1\"/>", 6), ((string)info["_NAME"], (int)info["_IS_WAIT"], (string)info["_VARIABLE"], (int)Row(system.GetInfoAboutItem((int)wait))["_ITEM_TYPE"]));
         // The description's variables are still the ones inserted, not the instance's.
         Assert.Equal("<vars/>", Row(system.GetOperInstDescr(701))["_VARIABLES"]);

         // Checks whether this instance is present in the list of active waits.
         bool Active() => system.GetActiveOperWaitList().ToDataTable().Rows.Cast<DataRow>().Any(r => (int)r["_ID_ITEM"] == (int)wait);
         Assert.False(Active());
         // The wait is not in the active list until its state is set to 3.
         system.SetItemStateSimple((int)wait, 3, 0, 0, "");
         Assert.True(Active());
         return 0;
      });
   }
}
