/*
 * Simple-search result row that renames several columns: _ID_VERSION becomes Id, _ID_TYPE becomes
 * TypeId, _PRODUCT becomes Name and _ID_LOCK becomes LockId.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    public class V3_FindObjectsSimpleOutputDto
    {
        [Column("_ID_VERSION")]
        public int Id { get; set; }

        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        [Column("_ID_STATE")]
        public int StateId { get; set; }

        [Column("_PRODUCT")]
        public string Name { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        [Column("_REVISION")]
        public int Revision { get; set; }

        /// <summary>
        /// AccessLevel is typed as the AccessLevels enum, so the _ACCESSLEVEL value is read as a
        /// member of that enum instead of a bare int.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        [Column("_ID_LOCK")]
        public int LockId { get; set; }
    }
}
