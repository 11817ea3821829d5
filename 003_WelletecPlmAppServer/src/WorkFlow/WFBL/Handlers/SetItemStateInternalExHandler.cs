/*
 * Changes the state of one route item and returns an int result. It returns 0 at once when the
 * stored state already equals the requested one. Otherwise it may add the owner as executor and,
 * when CallStageHandlers is set, runs "before" stage handlers, whose failure throws before any
 * write. A subflow is checked against its child process, and a working non-typical child is
 * cancelled. The state is then written with SetItemStateSimple and "after" handlers run. A
 * positive write result can also trigger the route's Create handlers.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

/// <summary>
/// Message defaults to an empty string; OldState is not checked against the stored state and only
/// feeds the event-code lookup and handler parameters.
/// </summary>
public record SetItemStateInternalExCommand(
    int ItemId,
    RouteItemStates NewState,
    RouteItemStates OldState,
    RouteItemTypes ItemType,
    int RouteId,
    global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags InFlags,
    string Message = "") : IWorkflowAsyncCommand<int>;

public sealed class SetItemStateInternalExHandler : IWorkflowAsyncHandler<SetItemStateInternalExCommand, int>
{
    private readonly WorkflowMediator _workflowMediator;
    private readonly IRouteItemsContract _routeItemsContract;
    private readonly GetEventCodeService _getEventCodeService;
    private readonly AddOwnerAsExecutorService _addOwnerAsExecutorService;
    private readonly AutoOperationExecutorService _autoOperationExecutorService;
    private readonly RouteItemRepository _routeItemRepository;
    private readonly IConnectionContract _connectionContract;

    public SetItemStateInternalExHandler(WorkflowMediator workflowMediator, IRouteItemsContract routeItemsContract, GetEventCodeService getEventCodeService, AddOwnerAsExecutorService addOwnerAsExecutorService, AutoOperationExecutorService autoOperationExecutorService, RouteItemRepository routeItemRepository, IConnectionContract connectionContract)
    {
        _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
        _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
        _getEventCodeService = getEventCodeService ?? throw new ArgumentNullException(nameof(getEventCodeService));
        _addOwnerAsExecutorService = addOwnerAsExecutorService ?? throw new ArgumentNullException(nameof(addOwnerAsExecutorService));
        _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
        _connectionContract = connectionContract ?? throw new ArgumentNullException(nameof(connectionContract));
    }

    public async Task<int> HandleAsync(SetItemStateInternalExCommand command, CancellationToken ct = default)
    {
        var newState = command.NewState;
        var itemId = command.ItemId;
        var inFlags = command.InFlags;
        var itemType = command.ItemType;
        var oldState = command.OldState;
        var routeId = command.RouteId;
        var message = command.Message;
        int methodResult = 0;
        // The early-return test uses this freshly read state, not the command's OldState.
        var currentStateValue = (RouteItemStates)_routeItemsContract.GetItemState(itemId);
        // Only a sub-process has a child process whose creation the route's handlers hear of.
        var startBPEvent = itemType == RouteItemTypes.SubFlow;
        // Stays Unknown unless CallStageHandlers is set, since only the lookup below changes it.
        var eventCode = WorkflowStageHandlerCodes.Unknown;

        if (newState == currentStateValue)
        {
            return methodResult;
        }

        // Happens before handlers and the state write, for InProgress and Ready only.
        if (newState is RouteItemStates.InProgress or RouteItemStates.Ready)
        {
            await _addOwnerAsExecutorService.AddOwnerAsExecutorIfExecutorIsEmpty(itemId, inFlags, ct);
        }

        if ((inFlags & global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.CallStageHandlers) > 0)
        {
            // Starts true so that an event code below zero skips the "before" handlers without
            // raising the error below.
            var executeHandlersResult = true;
            eventCode = _getEventCodeService.GetEventCode(itemType, newState, oldState);
            if (eventCode >= 0)
            {
                var parameter = new ChangeStateStageEventParameter()
                {
                    StageEvenCode = _getEventCodeService.GetEventCode(itemType, newState, oldState),
                    OldState = oldState,
                    NewState = newState
                };

                executeHandlersResult = await _autoOperationExecutorService.ExecuteStageHandler(itemId, eventCode, Enums.WorkflowHandlerTypes.Before, routeId, parameter, ct);
            }

            if (!executeHandlersResult)
            {
                throw new PdmException(70107, "Выполнение обработчиков \"до\" закончилось с ошибкой");
            }
        }

        // Subflow checks run only for Complited, Ready or Cancelled; other target states skip
        // straight to the write.
        if (itemType == RouteItemTypes.SubFlow && newState is RouteItemStates.Complited or RouteItemStates.Ready or RouteItemStates.Cancelled)
        {
            var itemInfoResult = _routeItemRepository.GetRouteItemInfoById(itemId);
            if (itemInfoResult.IsFailure)
            {
                throw new PdmException(70106, itemInfoResult.Error);
            }

            var childProcessResult = _routeItemRepository.GetInfoAboutChildProcess(itemId);
            if (childProcessResult.IsFailure)
            {
                throw new PdmException(70103, childProcessResult.Error);
            }

            var childProcess = childProcessResult.Value;
            var itemInfo = itemInfoResult.Value;

            // The child process must name this item's route as its parent, otherwise the change is
            // refused before any write.
            if (childProcess.ParentRouteId != itemInfo.RouteId)
            {
                throw new PdmException(70106,
                    $"Элемента с ИД =\"{itemId}\" не является частью процесса c ИД = \"{itemInfo.RouteId}\"");
            }

            // Cancelling needs all four conditions: target Complited or Cancelled, child
            // non-typical, child in Working, and a positive child id; a move to Ready never
            // cancels.
            if (newState is RouteItemStates.Complited or RouteItemStates.Cancelled &&
                !childProcess.IsTypical &&
                (global::AppServer.Contracts.Enums.Workflow.ProcessStates)childProcess.State == global::AppServer.Contracts.Enums.Workflow.ProcessStates.Working &&
                childProcess.Id > 0)
            {
                var command1 = new SetStateOfProcessCommand(childProcess.Id, global::AppServer.Contracts.Enums.Workflow.ProcessStates.Canceled);
                await _workflowMediator.SendAsync(command1, ct);
            }

            // Moving a subflow to Ready fires the route-create handlers below only for a typical
            // child. For its other states startBPEvent stays true.
            if (newState == RouteItemStates.Ready)
            {
                startBPEvent = childProcess.IsTypical;
            }
        }

        // The flags become 0/1 ints for the contract call. Example: inFlags with TackOnRoute but
        // not StartCurrentEx gives 1 and 0.
        var tackOnRouteFlag = (inFlags & global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.TackOnRoute) == global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.TackOnRoute ? 1 : 0;
        var startCurrentExFlag = (inFlags & global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.StartCurrentEx) == global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.StartCurrentEx ? 1 : 0;
        methodResult = (int)_routeItemsContract.SetItemStateSimple(itemId, (int)newState, tackOnRouteFlag, startCurrentExFlag, message);

        // "After" handlers run under the same conditions as "before" ones, whatever the write
        // returned.
        if ((inFlags & global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.CallStageHandlers) > 0 && eventCode >= 0)
        {
            var parameter = new ChangeStateStageEventParameter()
            {
                StageEvenCode = _getEventCodeService.GetEventCode(itemType, newState, oldState),
                OldState = oldState,
                NewState = newState
            };

            await _autoOperationExecutorService.ExecuteStageHandler(itemId, eventCode, AppServer.WorkFlow.WFBL.Enums.WorkflowHandlerTypes.After, routeId, parameter, ct);
        }

        // A non-positive result is turned into 1 when a re-read shows the item already in
        // newState; otherwise the non-positive value is returned as it is. Example: write returns
        // 0 but the item reads InProgress, which was requested, so the result is 1.
        if (methodResult <= 0)
        {
            if (newState == (RouteItemStates)_routeItemsContract.GetItemState(itemId))
            {
                methodResult = 1;
            }
        }
        else
        {
            // Route Create handlers fire only after a positive write and while startBPEvent holds.
            if (startBPEvent)
            {
                var infoAboutRouteResult = _routeItemRepository.GetInfoAboutChildProcess(itemId);
                if (infoAboutRouteResult.IsFailure)
                {
                    throw new PdmException(70103, infoAboutRouteResult.Error);
                }

                var infoAboutRoute = infoAboutRouteResult.Value;

                // The event carries the child process's name and id, the current database name,
                // and no object id.
                var parm = new CreateRouteEventParameter()
                {
                    RouteEventCode = WorkflowRouteHandlerCodes.Create,
                    BaseName = _connectionContract.CurrentDataBase,
                    ObjectId = null,
                    RouteName = infoAboutRoute.Name,
                    TypicalRouteId = infoAboutRoute.Id
                };

                // Handlers run on the parent route (routeId), not on the child process.
                await _autoOperationExecutorService.RepeatedExecBPHandlers(routeId, WorkflowRouteHandlerCodes.Create, AppServer.WorkFlow.WFBL.Enums.WorkflowHandlerTypes.After, parm, ct);
            }
        }

        return methodResult;
    }
}
