/*
 * Stage event data pairing a worker id with a MultiTaskDecisions value.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class SetDecisionStageEventParameter : BaseStageEventParameter
{
    public int WorkerId { get; init; }

    public MultiTaskDecisions Decision { get; init; }
}
