/*
 * Route event data naming a stage and its stage route, for detach-from-stage events.
 */
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class DeAttachFromStageRouteEventParameter : BaseRouteEventParameter
{
    public int StageId { get; init; }

    public int StageRouteId { get; init; }
}
