/*
 * Holds one object row that carries both ids and text for type and state, a document value, the
 * product with its original product text, version, access level and a lock flag. It has no label
 * or link columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjects4OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_DOCUMENT")]
        public int Document { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_ORIGINAL_PRODUCT")]
        public string OriginalProduct { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_STATE")]
        public string State { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LOCKED")]
        public int Locked { get; set; }
    }
}
