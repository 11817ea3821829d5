/*
 * Starts a workflow route item by its type and then moves the route forward through the workflow
 * mediator. The short command loads the item's route, type, state and active flag from the
 * repository and passes them to the full handler. Stage, root and multitask items get a state
 * change and notifications. Agreed items, inactive items, and finished auto-operations or
 * conditions instead get a transition to the next stage. Auto-operation items are run by the
 * executor service before any transition. State changes and transitions are sent as commands to
 * the mediator, and are not written directly.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;
using AppServer.Contracts.Enums.Workflow;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{

    /// <summary>
    /// Full start request. IsItemActive is nullable, and only a positive value counts as active in
    /// RunStages; null or zero sends the item straight to a next-stage transition.
    /// </summary>
    public record DoStartStageCommand(int RouteId, int RouteItemId,
        RouteItemTypes ItemType, RouteItemStates ItemState,
        int?  IsItemActive) : IWorkflowAsyncCommand;

    /// <summary>
    /// Carries only the item id; the handler loads every other field before starting the item.
    /// </summary>
    public record DoStartStageShortCommand(int RouteItemId) : IWorkflowAsyncCommand;

    public sealed class DoStartStageHandler : IWorkflowAsyncHandler<DoStartStageCommand>, IWorkflowAsyncHandler<DoStartStageShortCommand>
    {
        private readonly WorkflowNotificationService _workflowNotificationService;
        private readonly IRouteItemsContract _routeItemsContract;
        private readonly AutoOperationExecutorService _autoOperationExecutorService;
        private readonly WorkflowMediator _workflowMediator;
        private readonly RouteItemRepository _routeItemRepository;
        private readonly CheckMultiTaskService _checkMultiTaskService;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException at
        /// construction.
        /// </summary>
        public DoStartStageHandler(WorkflowNotificationService workflowNotificationService, IRouteItemsContract routeItemsContract,
            AutoOperationExecutorService autoOperationExecutorService, WorkflowMediator workflowMediator,
            RouteItemRepository routeItemRepository, CheckMultiTaskService checkMultiTaskService) {
            _workflowNotificationService = workflowNotificationService ?? throw new ArgumentNullException(nameof(workflowNotificationService));
            _routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
            _autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
            _workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
            _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
            _checkMultiTaskService = checkMultiTaskService ?? throw new ArgumentNullException(nameof(checkMultiTaskService));
        }

        /// <summary>
        /// Not async: it returns the full handler's task directly, so a lookup failure throws
        /// synchronously, as a PdmException with WorkFlowRouteItemNotFound, before any task exists.
        /// </summary>
        public Task HandleAsync(DoStartStageShortCommand command, CancellationToken ct = default)
        {
            var stageId = command.RouteItemId;

            var infoRouteItemResult = _routeItemRepository.GetRouteItemInfoById(stageId);
            if (infoRouteItemResult.IsFailure)
            {
                throw new PdmException(PdmCode.WorkFlowRouteItemNotFound, infoRouteItemResult.Error);
            }

            var item = infoRouteItemResult.Value;
            var command2 = new DoStartStageCommand(item.RouteId,
                stageId,
                item.RouteItemType,
                item.RouteItemState,
                item.IsActive);
            return HandleAsync(command2, ct);
        }

        /// <summary>
        /// Dispatches on item type only. A type that no case lists returns without changing any
        /// state or sending anything.
        /// </summary>
        public async Task HandleAsync(DoStartStageCommand command, CancellationToken ct = default)
        {
            var (RouteId, RouteItemId, ItemType, ItemState, IsItemActive) = command;

            switch (ItemType)
            {
                case RouteItemTypes.Stage:
                case RouteItemTypes.RootItem:
                case RouteItemTypes.Multitask:
                    await RunStages(RouteId, RouteItemId, ItemType, ItemState, IsItemActive, ct);
                    return;

                case RouteItemTypes.AutoOperationCondition:
                    await RunAutoOperationCondition(RouteId, RouteItemId, ct);
                    return;

                case RouteItemTypes.AutoOperation:
                    await RunAutoOperation(RouteId, RouteItemId, ct);
                    return;
                case RouteItemTypes.AutoOperationWaitComplect:
                    await RunAutoOperationWait(RouteId, RouteItemId, ItemType, ItemState, ct);
                    return;

            }

        }

        /// <summary>
        /// The state names the target state: NotStarted goes to Started, or to Performing for a
        /// multitask; Approval goes to Approvingprocess; Agreement goes to Agreementprocess. Agreed
        /// moves the route on, and other states do nothing.
        /// </summary>
        private async Task RunStages(int routeId, int routeItemId, RouteItemTypes itemType, RouteItemStates itemState, int? isItemActive, CancellationToken ct = default)
        {
            // The `is > 0` pattern is false for null, so an item with no active flag skips the
            // switch.
            if (isItemActive is > 0)
            {
                switch (itemState)
                {
                    case RouteItemStates.NotStarted:
                        if (itemType == RouteItemTypes.Multitask)
                        {
                            var setStatusCommand2 = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Performing, itemState,
                                itemType, routeId, WorkflowCheckFlags.IsNotMessage);

                            // Notifications follow only when the mediator returns non-zero. A zero
                            // result still lets the multitask check below run.
                            var result = await _workflowMediator.SendAsync<int>(setStatusCommand2, ct);
                            if (result != 0)
                            {
                                _workflowNotificationService.SendMessageDoStartStage(idItem: routeItemId, itemType, routeId: routeId);
                                _workflowNotificationService.SendNotification(notificationType: WorkflowNotificationTypes.nt46_multitask_performed,
                                    routeId: routeId,
                                    stageId: routeItemId);
                            }
                            // Runs whether or not the state change above succeeded. Only a return
                            // value of 1 triggers the direct transition, and any other value
                            // leaves the multitask in place.
                            var checkMultitask = await _checkMultiTaskService.CheckMultiTask(routeId, routeItemId, "Выполнено автоматически после перевода мультизадания в состояние \"Выполняется\"", ct);
                            if (checkMultitask == 1)
                            {
                                var startNextStageCommand3 = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Direct);
                                await _workflowMediator.SendAsync(startNextStageCommand3, ct);
                            }
                        }
                        else
                        {
                            var setStatusCommand = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Started, itemState,
                                itemType, routeId, WorkflowCheckFlags.IsNotMessage);

                            var result = await _workflowMediator.SendAsync<int>(setStatusCommand, ct);
                            if (result != 0)
                            {
                                _workflowNotificationService.SendMessageDoStartStage(idItem: routeItemId, itemType, routeId: routeId);
                                _workflowNotificationService.SendNotification(notificationType: WorkflowNotificationTypes.nt1_TaskConsider,
                                    routeId: routeId,
                                    stageId: routeItemId);
                            }
                        }
                        return;
                    // Approval and Agreement share a pattern: request the in-process state, stop
                    // silently when the mediator returns 0, otherwise send the task-consider
                    // notification.
                    case RouteItemStates.Approval:
                        var setStatusCommand1 = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Approvingprocess,
                            itemState, itemType, routeId, WorkflowCheckFlags.IsNotMessage);

                        var result1 = await _workflowMediator.SendAsync<int>(setStatusCommand1, ct);
                        if (result1 == 0)
                        {
                            return;
                        }
                        _workflowNotificationService.SendNotification(notificationType: WorkflowNotificationTypes.nt1_TaskConsider,
                            routeId: routeId,
                            stageId: routeItemId);
                        return;
                    case RouteItemStates.Agreement:

                        var setStatusCommand3 = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Agreementprocess,
                            itemState, itemType, routeId, WorkflowCheckFlags.IsNotMessage);

                        var result3 = await _workflowMediator.SendAsync<int>(setStatusCommand3, ct);
                        if (result3 == 0)
                        {
                            return;
                        }
                        _workflowNotificationService.SendNotification(notificationType: WorkflowNotificationTypes.nt1_TaskConsider,
                            routeId: routeId,
                            stageId: routeItemId);
                        return;
                    // Only Stage items read NextStep from the repository; any other type gets
                    // default 0, so it always takes the plain direct transition.
                    case RouteItemStates.Agreed:

                        var nextStepResult = itemType == RouteItemTypes.Stage ?
                            _routeItemRepository.GetRouteStageById(routeItemId).Value.NextStep
                            : default;

                        // For example, a NextStep of 0 gives false and a direct transition, while
                        // a NextStep of 2 gives true and checks the stored list of next stages.
                        var isPathTypeNextStep = nextStepResult > 0;


                        var startNextStageCommand = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Direct);
                        if (isPathTypeNextStep)
                        {
                            // Reads the chosen next-stage ids from a route item variable, as
                            // comma-separated text.
                            var nextStagesIds = GetNextStages(routeItemId, "_ServiceName1_");
                            if (nextStagesIds is not null)
                            {
                                // A non-empty list starts exactly the listed stages; an empty list
                                // falls back to the ordinary direct transition.
                                if (nextStagesIds.Count > 0)
                                {
                                    var nextStages = GetInfoAboutNextStages(routeItemId, nextStagesIds);
                                    var startThisStagesCommand = new StartThisStagesCommand(routeId, nextStages);
                                    await _workflowMediator.SendAsync(startThisStagesCommand, ct);
                                    return;
                                }

                                await _workflowMediator.SendAsync(startNextStageCommand, ct);
                                return;
                            }

                            await _workflowMediator.SendAsync(startNextStageCommand, ct);
                            return;
                        }


                        await _workflowMediator.SendAsync(startNextStageCommand, ct);
                        return;
                    default:
                        return;
                }
            }

            // Reached only when the item is not active, that is when the flag is null, zero or
            // negative. The item's state is left unchanged.
            var startNextStageCommand2 = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Direct);
            await _workflowMediator.SendAsync(startNextStageCommand2, ct);
        }

        /// <summary>
        /// A false result from the executor leaves the item where it is, with no transition.
        /// </summary>
        private async Task RunAutoOperation(int routeId, int routeItemId, CancellationToken ct = default)
        {
            var result = await _autoOperationExecutorService.ExecuteAutoOperationInternal(routeId, routeItemId, ct);
            if (result)
            {
                var command = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Direct);
                await _workflowMediator.SendAsync(command, ct);
            }
        }

        /// <summary>
        /// Sets Waiting before running the operation, with no check flags. On success the item
        /// becomes Agreed and the route moves on directly; on failure the item stays Waiting.
        /// </summary>
        private async Task RunAutoOperationWait(int routeId, int routeItemId, RouteItemTypes itemType, RouteItemStates itemState, CancellationToken ct = default)
        {
            var setStatusCommand2 = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Waiting, itemState,
                            itemType, routeId, WorkflowCheckFlags.None);

            var result = await _workflowMediator.SendAsync<int>(setStatusCommand2, ct);
            var operationResult = await _autoOperationExecutorService.ExecuteAutoOperationInternal(routeId, routeItemId, ct);
            if (operationResult)
            {
                var setStatusCommand = new SetItemStateInternalExCommand(routeItemId, RouteItemStates.Agreed, itemState,
                                itemType, routeId, WorkflowCheckFlags.None);
                await _workflowMediator.SendAsync<int>(setStatusCommand, ct);
                var command = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Direct);
                await _workflowMediator.SendAsync(command, ct);
            }
        }

        /// <summary>
        /// Always moves the route on: a true condition takes the Yes transition and a false one
        /// takes No.
        /// </summary>
        private async Task RunAutoOperationCondition(int routeId, int routeItemId, CancellationToken ct = default)
        {
            var result = await _autoOperationExecutorService.ExecuteConditionInternal(routeId, routeItemId, ct);
            if (result)
            {
                var command = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.Yes);
                await _workflowMediator.SendAsync(command, ct);
            }
            else
            {
                var command = new StartNextStageInternalCommand(routeId, routeItemId, StagesTransitionTypes.No);
                await _workflowMediator.SendAsync(command, ct);
            }
        }
        /// <summary>
        /// Returns an empty list when the variable is null, empty or only whitespace.
        /// </summary>
        private List<int> GetNextStages(int itemId, string variableName)
        {
            var routeVar = _routeItemsContract.GetRouteItemVariable(itemId, variableName);
            if (string.IsNullOrWhiteSpace(routeVar))
            {
                return [];
            }
            // For example, "12,15" gives [12, 15]. int.Parse accepts surrounding spaces, but an
            // entry that is not an integer, or an empty entry such as in "12,,15", throws
            // FormatException.
            return routeVar.Split(',').Select(int.Parse).ToList();
        }

        /// <summary>
        /// Returns every next item of the stage, not only the chosen ones. For example, with next
        /// items 12, 15 and 20 and chosen ids [12, 20], Enabled is 1, 0 and 1. Chosen ids that are
        /// not next items are ignored.
        /// </summary>
        private List<NextStage> GetInfoAboutNextStages(int idItem, List<int> nextStagesIds)
        {
            List<NextStage> result = _routeItemsContract.GetNextItems(idItem).ReadToEnumerable<NextStage>().ToList();

            // Duplicate ids in the list collapse here and have no extra effect.
            var hashSet = new HashSet<int>(nextStagesIds);
            foreach (var item in result)
            {
                item.Enabled = (hashSet.Contains(item.Id) ? 1 : 0);
            }

            return result;
        }
    }


}
