/*
 * Holds one task attachment row, each property paired with a column through its Column attribute.
 * Url and AttachmentName may be null, while the int fields default to 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTaskAttachmentsOutputDto
    {
        [Column("_ID_TASK_ATTACHMENT")]
        public int IdTaskAttachment { get; set; }

        [Column("_URL")]
        public string? Url { get; set; }

        [Column("_ATTACHMENT_NAME")]
        public string? AttachmentName { get; set; }

        [Column("_STEREO_TYPE")]
        public int StereoType { get; set; }

        [Column("_ID_OBJECT")]
        public int IdObject { get; set; }

        [Column("_ATTACHMENT_TYPE")]
        public int AttachmentType { get; set; }
    }
}
