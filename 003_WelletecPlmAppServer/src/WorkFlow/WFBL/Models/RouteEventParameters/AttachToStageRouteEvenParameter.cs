/*
 * Route event data naming a stage and its stage route, for attach-to-stage events.
 */
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class AttachToStageRouteEvenParameter : BaseRouteEventParameter
{
    public int StageId { get; init; }
            
    public int StageRouteId { get; init; }
}
