/*
 * Holds one object listed in a virtual folder: version, type and state ids, product and version
 * text, revision, access level, label id and name, a link flag and a lock id. Each property is
 * tagged with its Column name, and the class stores data only.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetObjectsForVirtualFolderOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_REVISION")]
        public int Revision { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
    }
}
