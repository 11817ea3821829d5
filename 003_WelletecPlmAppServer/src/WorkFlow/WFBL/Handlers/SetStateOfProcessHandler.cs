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
/// stops with 70107, the "Before" ones before anything is written.
/// </summary>
public sealed class SetStateOfProcessHandler : IWorkflowAsyncHandler<SetStateOfProcessCommand>
{
	private readonly IBPContract _bPContract;
	private readonly AutoOperationExecutorService _autoOperationExecutorService;

	public SetStateOfProcessHandler(IBPContract bPContract, AutoOperationExecutorService autoOperationExecutorService)
	{
		_bPContract = bPContract ?? throw new ArgumentNullException(nameof(bPContract));
		_autoOperationExecutorService = autoOperationExecutorService ?? throw new ArgumentNullException(nameof(autoOperationExecutorService));
	}

	public async Task HandleAsync(SetStateOfProcessCommand command, CancellationToken ct = default)
	{
		var parameter = new ChangeStateRouteEventParameter
		{
			RouteEventCode = WorkflowRouteHandlerCodes.Change,
			CurrentState = (ProcessStates)Convert.ToInt32(_bPContract.GetStateOfProcess(command.RouteId)),
			NextState = command.NewState
		};

		if (!await _autoOperationExecutorService.RepeatedExecBPHandlers(command.RouteId, WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.Before, parameter, ct))
		{
			throw new PdmException(70107, "Обработчики \"До\" \"Изменение состояния бизнес-процесса\" завершились с ошибкой");
		}

		_bPContract.SetStateOfProcess(command.RouteId, (int)command.NewState);

		if (!await _autoOperationExecutorService.RepeatedExecBPHandlers(command.RouteId, WorkflowRouteHandlerCodes.Change, WorkflowHandlerTypes.After, parameter, ct))
		{
			throw new PdmException(70107, "Обработчики \"После\" \"Изменение состояния бизнес-процесса\" завершились с ошибкой");
		}
	}
}
