/*
 * Stage event data naming an attached object and, optionally, its parent object.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

public class AttachDocumentSageEventParameter : BaseStageEventParameter
{
    public int ObjectId { get; init; }


    public int? ParentObjectId { get; init; }
}
