/*
 * Stage event data recording a stage's state before and after a change.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class ChangeStateStageEventParameter : BaseStageEventParameter
{
    public RouteItemStates OldState { get; init; }

    public RouteItemStates NewState { get; init; }
}
