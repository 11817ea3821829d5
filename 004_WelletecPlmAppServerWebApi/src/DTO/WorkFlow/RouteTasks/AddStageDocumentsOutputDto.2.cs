/*
 * Result row for adding documents to a stage: each property reads the column named in its Column
 * attribute, so ObjectId comes from _DOCUMENT_ID and ParentObjectId from _LINK_ID, and every row
 * carries its own error code and message.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class AddStageDocumentsOutputDto
    {
        [Column("_STAGE_ID")]
        public int StageId { get; set; }

        [Column("_DOCUMENT_ID")]
        public int ObjectId { get; set; }

        [Column("_LINK_ID")]
        public int ParentObjectId { get; set; }

        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        [Column("_ERRMSG")]
        public string? ErrorMessage { get; set; }
    }
}
