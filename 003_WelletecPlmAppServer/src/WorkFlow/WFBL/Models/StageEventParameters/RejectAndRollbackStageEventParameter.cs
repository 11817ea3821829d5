/*
 * Stage event data with two stage ids, one for the reject and one for the rollback.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class RejectAndRollbackStageEventParameter : BaseStageEventParameter
{
    public int StageRejectId { get; init; }

    public int StageRollBackId { get; init; }
}
