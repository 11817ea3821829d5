/*
 * Mediator command carrying a route id and the process state to set.
 */
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

public record SetStateOfProcessCommand(int RouteId, ProcessStates NewState) : IWorkflowAsyncCommand;
