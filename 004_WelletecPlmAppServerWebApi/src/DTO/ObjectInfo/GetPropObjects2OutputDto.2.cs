/*
 * Holds one object row with type and state as ids, plus product, version, revision, link flag,
 * lock id, access level, label and Guid. Its properties and Column names match the project-list
 * row that has ConvertToGetTree2OutputDto, but this class has no such method.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetPropObjects2OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_ID_TYPE")]
        public int IdType { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_REVISION")]
        public int Revision { get; set; }
        [Column("_ID_STATE")]
        public int IdState { get; set; }
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_GUID")]
        public string Guid { get; set; }
    }
}
