/*
 * Holds one attachment record as plain properties, each tagged with a column name through the
 * Column attribute; the id properties are non-nullable ints that read 0 when unset.
 */
using Welletec.Plm.Common.Mapping;
namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class BPAttachmentDto
    {
        [Column("_ATTACHED_TO")]
        public int attachedTo { get; set; }

        [Column("_STAGE_ID")]
        public int idStage { get; set; }

        [Column("_OBJECT_ID")]
        public int idObject { get; set; }

        [Column("_OBJECT_STATE_ID")]
        public int idObjectState { get; set; }

        [Column("_OBJECT_TYPE_ID")]
        public int idObjectType { get; set; }

        /// <summary>
        /// product and version are the only nullable properties here.
        /// </summary>
        [Column("_PRODUCT")]
        public string? product { get; set; }

        [Column("_VERSION")]
        public string? version { get; set; }
    }
}
