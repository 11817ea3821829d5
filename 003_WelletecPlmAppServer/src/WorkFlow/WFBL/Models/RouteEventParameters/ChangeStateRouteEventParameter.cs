/*
 * Route event data holding the process state before and after a state change.
 */
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class ChangeStateRouteEventParameter : BaseRouteEventParameter
{
    public ProcessStates CurrentState { get; init; }

    public ProcessStates NextState { get; init; }
}
