/*
 * Stage event data naming the route being attached to a stage.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class AttachProcessStageEventParameter : BaseStageEventParameter
{
    public int RouteId { get; init; }
}
