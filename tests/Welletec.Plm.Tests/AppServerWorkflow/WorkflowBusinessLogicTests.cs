/*
 * Checks three pieces of workflow business logic that run without a database: choosing a stage
 * event code from a route item's type and its new and old state, pulling the auto-operation result
 * out of a script's text output, and starting the next stages after a transition. The last test
 * builds a small service container. In it the mediator dispatches to the real next-stage handler,
 * the contracts are DispatchProxy objects that answer by method name, and a recorder replaces the
 * stage-start handler, so the test sees which route item ids would start. The process state is a
 * local captured by the proxy's answer, so changing it between sends changes what the contract
 * reports.
 */
using System.Data;
using System.Reflection;
using ProcessStates = AppServer.Contracts.Enums.Workflow.ProcessStates;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.DbAccess;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class WorkflowBusinessLogicTests
{
   [Fact]
   public void StageEventCodeFollowsNewStateAndForSomeTheItemTypeOrOldState()
   {
      var codes = new GetEventCodeService();

      Assert.Equal(WorkflowStageHandlerCodes.Coordinated, codes.GetEventCode(RouteItemTypes.Stage, RouteItemStates.Complete, RouteItemStates.InProgress));
      // The arguments are item type, new state and old state; for Intermediate from Given the
      // three calls here differ only in type and give Examined, Consider and Unknown.
      Assert.Equal(WorkflowStageHandlerCodes.Examined, codes.GetEventCode(RouteItemTypes.Stage, RouteItemStates.Intermediate, RouteItemStates.Given));
      Assert.Equal(WorkflowStageHandlerCodes.Consider, codes.GetEventCode(RouteItemTypes.Return, RouteItemStates.Intermediate, RouteItemStates.Given));
      Assert.Equal(WorkflowStageHandlerCodes.Unknown, codes.GetEventCode(RouteItemTypes.AutoOperation, RouteItemStates.Intermediate, RouteItemStates.Given));
      Assert.Equal(WorkflowStageHandlerCodes.Refused, codes.GetEventCode(RouteItemTypes.Stage, RouteItemStates.Refusal, RouteItemStates.InProgress));
      // A refusal of a stage that was sent back for rework runs no handlers.
      Assert.Equal(WorkflowStageHandlerCodes.Unknown, codes.GetEventCode(RouteItemTypes.Stage, RouteItemStates.Refusal, RouteItemStates.Return));
   }

   [Fact]
   public void AutoOperationResultIsTheFirstObjectOfTheScriptOutputThatNamesIt()
   {
      var extract = new AutoOperationResultExtractService();

      // The first object has braces inside a string value and no result key, so it is passed over;
      // the second is taken, its value 1 reads as No and the braces in its message stay as text;
      // the third is never reached.
      var result = extract.ExtractResult("log {\"step\": \"{1}\"} then {\"OperationResult\": 1, \"Message\": \"no {branch}\"} {\"operationResult\": 0}");
      Assert.Equal(AutoOperationResultTypes.No, result.OperationResult);
      Assert.Equal("no {branch}", result.Message);

      // Output with no object naming the result gives Error instead of throwing, while empty
      // output makes the Try form return false.
      Assert.Equal(AutoOperationResultTypes.Error, extract.ExtractResult("done {\"step\": 2}").OperationResult);
      Assert.False(extract.TryExtractResult("", out _));
   }

   [Fact]
   public void AutoOperationResultIsFoundAfterAStrayClosingBrace()
   {
      var result = new AutoOperationResultExtractService().ExtractResult("step 1} {\"OperationResult\": 1}");

      Assert.Equal(AutoOperationResultTypes.No, result.OperationResult);
   }

   [Fact]
   public async Task NextStagesStartOverTheLinksOfTheTransitionOnlyWhileTheProcessRuns()
   {
      var state = ProcessStates.Active;
      var started = new List<int>();
      // Items 11-14 follow on the Direct, Yes, No and Yes links.
      var items = new DataTable();
      foreach (var column in new[] { "_ID_ITEM", "_ITEM_TYPE", "_ITEM_STATE", "_SEQ_TYPE", "_ACTIVE" })
         items.Columns.Add(column, typeof(int));
      foreach (var (id, link) in new[] { (11, 0), (12, 2), (13, 3), (14, 2) })
         items.Rows.Add(id, (int)RouteItemTypes.Stage, (int)RouteItemStates.None, link, 1);
      var services = new ServiceCollection()
         .AddScoped<WorkflowMediator>()
         .AddScoped<IWorkflowAsyncHandler<StartNextStageInternalCommand>, StartNextStageInternalHandler>()
         .AddSingleton<IWorkflowAsyncHandler<DoStartStageCommand>>(new StartRecorder(started))
         .AddSingleton(Contract<IBPContract>(name => name == nameof(IBPContract.GetStateOfProcess) ? (int)state : null))
         .AddSingleton(Contract<IRouteItemsContract>(name => name is nameof(IRouteItemsContract.GetFirstItems) or nameof(IRouteItemsContract.GetNextItems)
            ? new MethodResultSerializer().SerializeTable(items) : null));
      using var scope = services.BuildServiceProvider().CreateScope();
      var mediator = scope.ServiceProvider.GetRequiredService<WorkflowMediator>();

      await mediator.SendAsync(new StartNextStageInternalCommand(1, 0, StagesTransitionTypes.Direct));
      await mediator.SendAsync(new StartNextStageInternalCommand(1, 10, StagesTransitionTypes.Yes));
      Assert.Equal([11, 12, 14], started);

      // Once the process reports Completed, a further Direct transition starts nothing, so the
      // count stays at three.
      state = ProcessStates.Completed;
      await mediator.SendAsync(new StartNextStageInternalCommand(1, 10, StagesTransitionTypes.Direct));
      Assert.Equal(3, started.Count);
   }

   private static T Contract<T>(Func<string, object> answer)
   {
      var contract = DispatchProxy.Create<T, ContractAnswers>();
      ((ContractAnswers)(object)contract).Answer = answer;
      return contract;
   }

   /// <summary>A contract answering the members a test names (null for the others).</summary>
   public class ContractAnswers : DispatchProxy
   {
      public Func<string, object> Answer { get; set; }

      /// <summary>
      /// Only the method name is passed, so overloads share one answer and arguments are ignored.
      /// </summary>
      protected override object Invoke(MethodInfo method, object[] args) => Answer(method.Name);
   }

   /// <summary>Notes which items the handler starts instead of starting them.</summary>
   public sealed class StartRecorder(List<int> started) : IWorkflowAsyncHandler<DoStartStageCommand>
   {
      public Task HandleAsync(DoStartStageCommand command, CancellationToken ct = default)
      {
         started.Add(command.RouteItemId);
         return Task.CompletedTask;
      }
   }
}
