using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers;

/// <summary>
/// Starts the stages that follow ItemId (the route's first stages when ItemId is 0) over links of
/// the sequence type SeqType selects.
/// </summary>
public record StartNextStageInternalCommand(int RouteId, int ItemId, StagesTransitionTypes SeqType) : IWorkflowAsyncCommand;
