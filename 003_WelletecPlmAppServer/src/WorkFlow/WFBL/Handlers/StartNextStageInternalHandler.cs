/*
 * Starts the next stages of a workflow route. For StartNextStageInternalCommand, it first checks
 * that the process is running and maps the transition type to a sequence type. It then loads
 * either the route's first items or the items that follow the current one, keeps those with that
 * sequence type and marks them enabled. Both commands end in StartThisStages, which handles every
 * enabled stage. A stage that finished or was rejected with an error is first reset to
 * ready-to-start, then a DoStartStageCommand is dispatched through the mediator.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
	/// <summary>
	/// Only entries whose Enabled is 1 are started, because this path does not set Enabled itself.
	/// </summary>
	public record StartThisStagesCommand(int RouteId, List<NextStage> NextStage) : IWorkflowAsyncCommand;
	public sealed class StartNextStageInternalHandler :
		IWorkflowAsyncHandler<StartNextStageInternalCommand>,
		IWorkflowAsyncHandler<StartThisStagesCommand>

	{
		private readonly IRouteItemsContract _routeItemsContract;
		private readonly IBPContract _bPContract;
		private readonly WorkflowMediator _workflowMediator;

		public StartNextStageInternalHandler(
			IRouteItemsContract routeItemsContract,
			IBPContract bPContract,
			WorkflowMediator workflowMediator)
		{
			_routeItemsContract = routeItemsContract ?? throw new ArgumentNullException(nameof(routeItemsContract));
			_bPContract = bPContract ?? throw new ArgumentNullException(nameof(bPContract));
			_workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
		}

		public Task HandleAsync(StartNextStageInternalCommand command, CancellationToken ct = default)
		{
			int idRoute = command.RouteId;
			int idItem = command.ItemId;
			StagesTransitionTypes SeqType = command.SeqType;

			// Any state other than running ends the call without starting anything.
			var processState = (global::AppServer.Contracts.Enums.Workflow.ProcessStates)_bPContract.GetStateOfProcess(idRoute);
			if (processState != global::AppServer.Contracts.Enums.Workflow.ProcessStates.procsRunning) { return Task.CompletedTask; }

			Welletec.Plm.AppServer.Contracts.TableResult nextItems;

			// Transition types map to sequence types, for example Yes to Insignificant. Any
			// unlisted value becomes NoTransition, which the next line treats as nothing to start.
			RouteItemSequenceTypes_V2 nextSequence = SeqType switch
			{
				StagesTransitionTypes.No => RouteItemSequenceTypes_V2.Significant,
				StagesTransitionTypes.Yes => RouteItemSequenceTypes_V2.Insignificant,
				StagesTransitionTypes.Direct => RouteItemSequenceTypes_V2.Echo,
				StagesTransitionTypes.TimeLimit => RouteItemSequenceTypes_V2.TimeLimit,
				_ => RouteItemSequenceTypes_V2.NoTransition,
			};
			if (nextSequence == RouteItemSequenceTypes_V2.NoTransition) { return Task.CompletedTask; }

			// An item id of 0 means there is no current item, so the route's first items are used
			// instead.
			if (idItem == 0)
			{
				nextItems = _routeItemsContract.GetFirstItems(idRoute);
			}
			else
			{
				nextItems = _routeItemsContract.GetNextItems(idItem);
			}

			List<NextStage> nextStages = nextItems.ReadToEnumerable<NextStage>()
				.Where(x => x.SeqType == nextSequence)
				.Select(x =>
				{
					// Every matching stage is enabled here, so StartThisStages does not skip it.
					x.Enabled = 1;
					return x;
				}).ToList();


			return StartThisStages(idRoute, nextStages, ct);
		}

		public Task HandleAsync(StartThisStagesCommand command, CancellationToken ct = default)
		{
			return StartThisStages(command.RouteId, command.NextStage, ct);
		}

		private async Task StartThisStages(int idRoute, List<NextStage>? nextStages, CancellationToken ct = default)
		{
			// A null list starts nothing.
			if (nextStages == null) { return; }

			foreach (NextStage item in nextStages)
			{
				if (item.Enabled == 1)
				{
					RouteItemStates itemState = item.State;
					if (itemState == RouteItemStates.rsFinishedWithError
						|| itemState == RouteItemStates.rsRejectedWithError)
					{
						// The flags ask for a new-state check and for the process state to be
						// updated from its items.
						SetItemStateInternalExCommand setItemState = new(item.Id
							, RouteItemStates.rsReadyToStart
							, item.State
							, item.ItemType
							, idRoute
							, global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.WorkflowCheckForNewState | global::AppServer.Contracts.Enums.Workflow.WorkflowCheckFlags.UpdateProcessStateByItems
							, ""
						);
						int resultSetState = await _workflowMediator.SendAsync(setItemState, ct);
						// A non-zero result counts as success, so the stage starts as
						// ready-to-start. On 0, the original error state is passed on.
						if (resultSetState != 0) { itemState = RouteItemStates.rsReadyToStart; }
					}

					DoStartStageCommand doStartStageCommand = new(idRoute, item.Id, item.ItemType, itemState, item.IsActive);
					// Stages are awaited one at a time in list order.
					await _workflowMediator.SendAsync(doStartStageCommand, ct);
				}
			}
		}
	} //class
} //ns
