/*
 * Stage event data naming a new executor by user, post, group or worker id, each of which is
 * optional.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class SetExecutorStageEventParameter : BaseStageEventParameter
{
    public int? UserId { get; init; }

    public int? PostId { get; init; }

    public int? GroupId { get; init; }

    public int? WorkerId { get; init; }
}
