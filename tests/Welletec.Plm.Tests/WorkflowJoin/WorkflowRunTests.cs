/*
 * Runs a small approval process through the workflow business logic in a user session. Build makes
 * a typical route of three stages joined by arrows, copies it into a process and finds the copied
 * stages again. Each test then starts the process and sets the first stage's state. Completing the
 * check gives the next stage, while refusing it gives the rework stage instead. Async calls are
 * waited on synchronously because Call takes a plain delegate and leaves the session context when
 * it returns.
 */
using AppServer.Contracts.WorkFlow.WFBL;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;
using ProcessStates = AppServer.Contracts.Enums.Workflow.ProcessStates;

namespace Welletec.Plm.Tests.WorkflowJoin;

/// <summary> A process run by the program's workflow business logic (IWorkflowBusinessLogic) on its database. </summary>
public sealed class WorkflowRunTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// A process of ivanov (user 1) made from the typical route "Согласование": the stage "Проверить" for petrov (user 2),
   /// then "Утвердить" for ivanov, and "Доработать" for ivanov where a refused check leads. The program makes a process from a typical route (a process made from none has no
   /// route whose "before" handlers it could read).
   /// </summary>
   private static (int Route, int Check, int Approve, int Rework) Build(IServiceProvider sp)
   {
      var wf = sp.GetRequiredService<IWorkflowBusinessLogic>();
      var items = sp.GetRequiredService<IRouteItemsContract>();
      var typical = Convert.ToInt32(sp.GetRequiredService<ITBPContract>().CreateTypicalProcess("Согласование", 0, 0, 0, 1));
      int Stage(string task, int user) =>
         wf.InsUpdStageIntoBP(task, 1, null, false, true, null, user, typical, false, null, 0, null, null).GetAwaiter().GetResult().Value;
      var check = Stage("Проверить", 2);
      // An arrow from no item, that is from the start, to the check, which makes the check the
      // only first item.
      items.AddRouteItemsSeq(null, check, (int)RouteItemSequenceTypes_V2.Echo);
      items.AddRouteItemsSeq(check, Stage("Утвердить", 1), (int)RouteItemSequenceTypes_V2.Echo);
      // The refusal arrow is Significant, unlike the echo arrows, and a rejected check follows it
      // to the rework stage.
      items.AddRouteItemsSeq(check, Stage("Доработать", 1), (int)RouteItemSequenceTypes_V2.Significant);

      var route = wf.CreateNewProcessBy("", 0, "Согласование чертежа", typical).GetAwaiter().GetResult();
      // The process holds copies of the typical stages with their own ids. The check is therefore
      // found as the process's only first item, and the other two among its next items by task
      // text.
      var first = items.GetFirstItems(route).ReadToEnumerable<NextStage>().Single();
      var next = items.GetNextItems(first.Id).ReadToEnumerable<NextStage>().ToList();
      return (route, first.Id, next.Single(x => x.TaskText == "Утвердить").Id, next.Single(x => x.TaskText == "Доработать").Id);
   }

   /// <summary>
   /// Both tests insert the same two users into the shared database; on conflict do nothing keeps
   /// the second insert from failing.
   /// </summary>
   private void Users() =>
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.') on conflict do nothing");

   [Fact]
   public void AStartedProcessGivesItsFirstStageAndAFinishedStageGivesTheNext()
   {
      Users();
      var states = fixture.Call(1, sp =>
      {
         var wf = sp.GetRequiredService<IWorkflowBusinessLogic>();
         var items = sp.GetRequiredService<IRouteItemsContract>();
         var (route, check, approve, _) = Build(sp);
         RouteItemStates State(int item) => (RouteItemStates)Convert.ToInt32(items.GetItemState(item));

         wf.SetStateOfProcess(route, (int)ProcessStates.Active).GetAwaiter().GetResult();
         var started = (State(check), State(approve));
         wf.SetTaskState(route, check, (int)RouteItemStates.Complete, "Проверено").GetAwaiter().GetResult();
         // The finished task is read from the route's task list to check that it is a stage and
         // has a stop date.
         var done = items.GetRouteTasks(route, 0).ReadToEnumerable<V4_GetRouteTasksOutputDto>().Single(t => t.OperationId == check);
         return (started, (State(check), State(approve)), (done.Type, done.DateStop.HasValue));
      });

      Assert.Equal((RouteItemStates.Given, RouteItemStates.None), states.started);
      Assert.Equal((RouteItemStates.Complete, RouteItemStates.Given), states.Item2);
      Assert.Equal((StageTypes.Stage, true), states.Item3);
   }

   [Fact]
   public void ARefusedStageGivesTheStageItsNotAgreedArrowLeadsTo()
   {
      Users();
      var states = fixture.Call(1, sp =>
      {
         var wf = sp.GetRequiredService<IWorkflowBusinessLogic>();
         var items = sp.GetRequiredService<IRouteItemsContract>();
         var (route, check, approve, rework) = Build(sp);
         wf.SetStateOfProcess(route, (int)ProcessStates.Active).GetAwaiter().GetResult();

         wf.SetTaskState(route, check, (int)RouteItemStates.Rejected, "Не проверено").GetAwaiter().GetResult();
         return new[] { check, approve, rework }.Select(x => (RouteItemStates)Convert.ToInt32(items.GetItemState(x))).ToArray();
      });

      Assert.Equal([RouteItemStates.Rejected, RouteItemStates.None, RouteItemStates.Given], states);
   }
}
