/*
 * Rolls a workflow route back from one route item (firstItemId, recorded as the rejecting stage)
 * to another (secondItemId, the rollback target). Both items and the route are looked up and
 * checked to belong together before anything is written. Next come the executor check on the
 * target, the rollback call on the route items contract, and cancellation of a non-typical child
 * process when the rejecting item is a subflow. Notifications then go to the initiator, the target
 * and every stage listed on the path. "After" stage handlers run last, first for the rejecting
 * item and then for the target.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

public class RollBackStagesHandler : IWorkflowAsyncHandler<RollBackStagesCommand>
{
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly AddOwnerAsExecutorService _addOwnerAsExecutorService;
    private readonly WorkflowNotificationService _workflowNotificationService;
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly WorkflowMediator _workflowMediator;
    private readonly RouteItemRepository _routeItemRepository;
    private readonly RouteRepository _routeRepository;

    /// <summary>
    /// Every dependency is required; a null one throws ArgumentNullException when the handler is
    /// built.
    /// </summary>
    public RollBackStagesHandler(IRouteItemsContract routeItemsContract, AddOwnerAsExecutorService addOwnerAsExecutorService, WorkflowNotificationService workflowNotificationService, AutoOperationExecutorService autoOperationExecutorService, WorkflowMediator workflowMediator, RouteItemRepository routeItemRepository, RouteRepository routeRepository)
    {
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _addOwnerAsExecutorService = addOwnerAsExecutorService ?? throw new ArgumentNullException(nameof(addOwnerAsExecutorService));
        _workflowNotificationService = workflowNotificationService ?? throw new ArgumentNullException(nameof(workflowNotificationService));
        _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
        _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _routeRepository = routeRepository ?? throw new ArgumentNullException(nameof(routeRepository));
    }

    public async Task HandleAsync(RollBackStagesCommand command, CancellationToken ct = default)
    {
        var routeId = command.RouteId;
        var firstItemId = command.FirstItemId;
        var secondItemId = command.SecondItemId;
        var stagesOnPath = command.StagesOnPath;
        var comment = command.Comment;

        // Both items and the route are loaded before any write, so a bad id throws PdmException
        // and nothing is changed; item lookups fail with 70106, the route lookup with 70103.
        var findFirstItemResult = _routeItemRepository.GetRouteItemInfoById(firstItemId);
        if (findFirstItemResult.IsFailure)
        {
            throw new PdmException(70106, findFirstItemResult.Error);
        }

        var findSecondItemResult = _routeItemRepository.GetRouteItemInfoById(secondItemId);
        if (findSecondItemResult.IsFailure)
        {
            throw new PdmException(70106, findSecondItemResult.Error);
        }

        var findRouteResult = _routeRepository.GetById(routeId);
        if (findRouteResult.IsFailure)
        {
            throw new PdmException(70103, findRouteResult.Error);
        }

        var firstItemInfo = findFirstItemResult.Value;
        var secondItemInfo = findSecondItemResult.Value;
        var route = findRouteResult.Value;

        // An item that exists but carries another route's id is rejected too; both items must
        // belong to the command's route.
        if (firstItemInfo.RouteId != route.Id)
        {
            throw new PdmException(70106, $"Элемент с идентификатором \"{firstItemId}\" не является элементом маршрута бизнес-процесса с идентификатором \"{routeId}\".");
        }

        if (secondItemInfo.RouteId != route.Id)
        {
            throw new PdmException(70106, $"Элемент с идентификатором \"{secondItemId}\" не является элементом маршрута бизнес-процесса с идентификатором \"{routeId}\".");
        }

        // Null or blank texts become empty strings; stagesOnPath must not be null for the Split
        // below, and these normalized values are what the contract and every notification receive.
        stagesOnPath = !string.IsNullOrWhiteSpace(stagesOnPath) ? stagesOnPath : string.Empty;
        comment = !string.IsNullOrWhiteSpace(comment) ? comment : string.Empty;
        // Runs before the rollback write and only for the target item.
        await _addOwnerAsExecutorService.AddOwnerAsExecutorIfExecutorIsEmpty(secondItemId, ct: ct);

        _routeItemsContract.RollBackStagesSimple(firstItemId, secondItemId, stagesOnPath, comment);

        _workflowNotificationService.SendToInitiatorRollBack(routeId, firstItemId, firstItemInfo.RouteItemType, comment);

        // Only a subflow with a non-typical child and a positive child id gets that child
        // cancelled through the mediator; typical children and missing ids are left alone.
        if (firstItemInfo.RouteItemType == RouteItemTypes.SubFlow)
        {
            var childProcessInfo = _routeItemRepository.GetRouteSubFlowById(firstItemId).Value;
            if (!childProcessInfo.IsChildTypical)
            {
                if (childProcessInfo.ChildProcessId.HasValue && childProcessInfo.ChildProcessId.Value > 0)
                {
                    var command1 = new SetStateOfProcessCommand(childProcessInfo.ChildProcessId.Value, global::AppServer.Contracts.Enums.Workflow.ProcessStates.Canceled);
                    await _workflowMediator.SendAsync(command1, ct);
                }
            }
        }

        // The target item gets this message with 1; each stage on the path below gets it with 0.
        _workflowNotificationService.SendMsgWhenRollBack(secondItemId, 1, firstItemId, comment);

        // stagesOnPath is a semicolon-separated list of ids, and entries that don't parse as int
        // are skipped. Example: "12;;x;15" sends both notifications for stages 12 and 15 only; an
        // empty string splits into one empty entry and sends none.
        foreach (var item in stagesOnPath.Split(';'))
        {
            if (int.TryParse(item, out var stageId))
            {
                _workflowNotificationService.SendMsgWhenRollBack(stageId, 0, firstItemId, comment);
                _workflowNotificationService.SendNotification(WorkflowNotificationTypes.nt25_RecursiveReturn, routeId, stageId, firstItemId, comment);
            }
        }

        _workflowNotificationService.SendNotification(WorkflowNotificationTypes.nt24_TaskReturned, routeId, secondItemId, firstItemId, comment);

        // Ties the RefusedAndReturned event to both ends: the first item as the rejecting stage,
        // the second as the rollback target.
        var rejectRollbackParams = new RejectAndRollbackStageEventParameter()
        {
            StageEvenCode = WorkflowStageHandlerCodes.RefusedAndReturned,
            StageRejectId = firstItemId,
            StageRollBackId = secondItemId
        };

        await _autoOperationExecutorService.ExecuteStageHandler(firstItemId, WorkflowStageHandlerCodes.RefusedAndReturned, AppServer.WorkFlow.WFBL.Enums.WorkflowHandlerTypes.After, routeId, rejectRollbackParams, ct);
        // The target's Consider handlers run after the rejecting item's, with no event parameter.
        await _autoOperationExecutorService.ExecuteStageHandler(secondItemId, WorkflowStageHandlerCodes.Consider, AppServer.WorkFlow.WFBL.Enums.WorkflowHandlerTypes.After, routeId, null, ct);
    }
}
