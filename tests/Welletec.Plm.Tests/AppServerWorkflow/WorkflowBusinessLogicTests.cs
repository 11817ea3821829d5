using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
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

      var result = extract.ExtractResult("log {\"step\": \"{1}\"} then {\"OperationResult\": 1, \"Message\": \"no {branch}\"} {\"operationResult\": 0}");
      Assert.Equal(AutoOperationResultTypes.No, result.OperationResult);
      Assert.Equal("no {branch}", result.Message);

      Assert.Equal(AutoOperationResultTypes.Error, extract.ExtractResult("done {\"step\": 2}").OperationResult);
      Assert.False(extract.TryExtractResult("", out _));
   }
}
