/*
 * Describes one task attachment: an id, an optional url, a display name, a linked object id, and
 * two int codes, stereotype and type, whose values are not defined here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class TaskAttachmentDto
    {
        [Column("_ID_TASK_ATTACHMENT")]
        public int id { get; set; }

        [Column("_URL")]
        public string? url { get; set; }

        [Column("_ATTACHMENT_NAME")]
        public string attachmentName { get; set; }

        [Column("_STEREO_TYPE")]
        public int stereotype { get; set; }

        [Column("_ID_OBJECT")]
        public int idObject { get; set; }

        [Column("_ATTACHMENT_TYPE")]
        public int type { get; set; }
    }
}
