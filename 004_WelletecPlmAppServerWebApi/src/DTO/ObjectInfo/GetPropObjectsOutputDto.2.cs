/*
 * Holds one object row with type and state as text, a document value, product and version, lock
 * and link flags, access level, and label id and name. It has the same fields as the plain
 * project-list row except for revision.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjectsOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_DOCUMENT")]
        public int Document { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_STATE")]
        public string State { get; set; }
        [Column("_LOCKED")]
        public int Locked { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }
    }
}
