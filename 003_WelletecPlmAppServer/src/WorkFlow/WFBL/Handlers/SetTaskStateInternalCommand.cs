using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

/// <summary>
/// Sets the state of the task TaskId of the process RouteId, as its executor does; SendMessages
/// sends the automatic letters and the notification of the new state.
/// </summary>
public record SetTaskStateInternalCommand(int RouteId, int TaskId, RouteItemStates NewState, string Message, bool SendMessages) : IWorkflowAsyncCommand;
