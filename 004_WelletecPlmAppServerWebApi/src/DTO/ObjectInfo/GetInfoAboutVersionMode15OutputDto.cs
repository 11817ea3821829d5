/*
 * Describes one version row: its id, the type, product, version and state strings, the revision,
 * lock, access and label values, document and link flags, creation and modification times, an
 * owner id and a GUID string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionMode15OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        [Column("_STATE")]
        public string State { get; set; }

        [Column("_REVISION")]
        public int Revision { get; set; }

        [Column("_LOCKED")]
        public int Locked { get; set; }

        /// <summary>
        /// LockId is int?, unlike the plain int columns around it.
        /// </summary>
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        [Column("_DOCUMENT")]
        public int Document { get; set; }

        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        /// <summary>
        /// Here the property and column names differ: DateOfModified is tagged
        /// _VERSION_DATE_MODIFITY.
        /// </summary>
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime DateOfModified { get; set; }

        /// <summary>
        /// Only this property uses ColumnNullable rather than Column, paired with int?; LockId
        /// above is also int? but keeps the plain Column tag.
        /// </summary>
        [ColumnNullable("_OWNER_ID")]
        public int? UserOwnerId { get; set; }

        [Column("_GUID")]
        public string Guid { get; set; }
    }
}
