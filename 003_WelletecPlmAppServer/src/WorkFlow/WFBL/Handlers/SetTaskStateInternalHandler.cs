using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

namespace Welletec.Plm.AppServer.AutoOrganization.WFBL;

/// <summary>
/// Sets a task's state with its stage handlers, then tells the initiator and auditors and moves
/// the process on: a completed task hands over as DoStartStage does for an agreed one, a refused
/// task follows its "No" links.
/// </summary>
public sealed class SetTaskStateInternalHandler : IWorkflowAsyncHandler<SetTaskStateInternalCommand>
{
	private readonly WorkflowMediator _workflowMediator;
	private readonly RouteItemRepository _routeItemRepository;
	private readonly WorkflowNotificationService _workflowNotificationService;

	public SetTaskStateInternalHandler(WorkflowMediator workflowMediator, RouteItemRepository routeItemRepository, WorkflowNotificationService workflowNotificationService)
	{
		_workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
		_routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
		_workflowNotificationService = workflowNotificationService ?? throw new ArgumentNullException(nameof(workflowNotificationService));
	}

	public async Task HandleAsync(SetTaskStateInternalCommand command, CancellationToken ct = default)
	{
		var itemResult = _routeItemRepository.GetRouteItemInfoById(command.TaskId);
		if (itemResult.IsFailure)
		{
			throw new PdmException(PdmCode.WorkFlowRouteItemNotFound, itemResult.Error);
		}

		var item = itemResult.Value;
		var setItemState = new SetItemStateInternalExCommand(command.TaskId, command.NewState, item.RouteItemState,
			item.RouteItemType, command.RouteId, WorkflowCheckFlags.CallStageHandlers, command.Message ?? "");
		// Zero: the state did not change, so nothing is sent and the process does not move.
		if (await _workflowMediator.SendAsync(setItemState, ct) == 0)
		{
			return;
		}

		// Only the six states the notification service has a letter for.
		if (command.SendMessages && command.NewState is RouteItemStates.Agreed or RouteItemStates.Performed
			or RouteItemStates.Paused or RouteItemStates.Refused or RouteItemStates.Frozen or RouteItemStates.Canceled)
		{
			_workflowNotificationService.SendAutoMessagesWithNotificationByItemState(command.RouteId, command.TaskId,
				command.Message ?? "", item.RouteItemType, command.NewState);
		}

		if (command.NewState == RouteItemStates.Agreed)
		{
			await _workflowMediator.SendAsync(new DoStartStageShortCommand(command.TaskId), ct);
		}
		else if (command.NewState == RouteItemStates.Refused)
		{
			await _workflowMediator.SendAsync(new StartNextStageInternalCommand(command.RouteId, command.TaskId, StagesTransitionTypes.No), ct);
		}
	}
}
