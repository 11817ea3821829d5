/*
 * Handles a SetStateOfProcessCommand through IBPContract, AutoOperationExecutorService and
 * WorkflowMediator in a fixed order. It reads the stored state, runs the Change handlers of type
 * "Before", writes the new state, runs the "After" handlers, and may then send a command to start
 * stages. One ChangeStateRouteEventParameter carries the old and the new state into both handler
 * runs. It has to be built before the write, because CurrentState must hold the state as it was.
 */
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Services;

namespace Welletec.Plm.AppServer.AutoOrganization.WFBL;

/// <summary>
/// Changes a process's state between its "Before" and "After" Change handlers; a failing handler
/// stops with 70107, the "Before" ones before anything is written. A new process set running then
/// starts its first stages; a suspended one set running again keeps its stages as they are.
/// </summary>
public sealed class SetStateOfProcessHandler : IWorkflowAsyncHandler<SetStateOfProcessCommand>
{
	private readonly IBPContract _bPContract;
	private readonly AutoOperationExecutorService _autoOperationExecutorService;
	private readonly WorkflowMediator _workflowMediator;

	/// <summary>
	/// Each dependency is checked here, so a missing one fails when the handler is built rather
	/// than partway through a state change.
	/// </summary>
	public SetStateOfProcessHandler(IBPContract bPContract, AutoOperationExecutorService autoOperationExecutorService, WorkflowMediator workflowMediator)
	{
		_bPContract = bPContract ?? throw new ArgumentNullException(nameof(bPContract));
		_autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
		_workflowMediator = workflowMediator ?? throw new ArgumentNullException(nameof(workflowMediator));
	}

	public async Task HandleAsync(SetStateOfProcessCommand command, CancellationToken ct = default)
	{
		// GetStateOfProcess returns an object, which Convert.ToInt32 turns into ProcessStates. The
		// stored value is read once, before the write.
		var parameter = new ChangeStateRouteEventParameter
		{
			RouteEventCode = WorkflowRouteHandlerCodes.Change,
			CurrentState = (ProcessStates)Convert.ToInt32(_bPContract.GetStateOfProcess(command.RouteId)),
			NextState = command.NewState
		};

		// At this point the old state is still stored. A false result throws, and nothing has been
		// written yet.
		if (!await _autoOperationExecutorService.RepeatedExecBPHandlers(command.RouteId, WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.Before, parameter, ct))
		{
			throw new PdmException(70107, "Обработчики \"До\" \"Изменение состояния бизнес-процесса\" завершились с ошибкой");
		}

		_bPContract.SetStateOfProcess(command.RouteId, (int)command.NewState);

		// The new state is already written when these handlers run. A failure here throws after
		// the write.
		if (!await _autoOperationExecutorService.RepeatedExecBPHandlers(command.RouteId, WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.After, parameter, ct))
		{
			throw new PdmException(70107, "Обработчики \"После\" \"Изменение состояния бизнес-процесса\" завершились с ошибкой");
		}

		// Uses the state read before the write. For example, New to procsRunning starts the first
		// stages (ItemId 0, Direct links), while a move from any other state to procsRunning
		// starts none.
		if (parameter.CurrentState == ProcessStates.New && command.NewState == ProcessStates.procsRunning)
		{
			await _workflowMediator.SendAsync(new StartNextStageInternalCommand(command.RouteId, 0, StagesTransitionTypes.Direct), ct);
		}
	}
}
