/*
 * Stage event data naming the object being detached from a stage.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class DeAttachDocumentStageEventParameter : BaseStageEventParameter
{
    public int ObjectId { get; init; }
}
