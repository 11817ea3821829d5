/*
 * Stage event data naming the route being detached from a stage.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class DeAttachRouteStageEventParameter : BaseStageEventParameter
{
    public int RouteId { get; init; }
}
