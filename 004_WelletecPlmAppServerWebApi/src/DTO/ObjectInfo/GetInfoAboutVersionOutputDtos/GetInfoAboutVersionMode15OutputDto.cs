/*
 * Three row shapes for the mode 15 version-info result each describe one object version: its
 * identity, type, product, version string, state and revision, lock status and lock id, access
 * level, label, document and link markers, creation and modification dates, an owner id and a
 * GUID. GetInfoAboutVersionMode15OutputDto and V3_GetInfoAboutVersionMode15OutputDto are
 * identical, and V4_GetInfoAboutVersionMode15OutputDto adds Location from _OBJECT_LOCATION. The
 * classes share no base type, so a column added to one is not picked up by the others.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    // Mode = 15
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
        /// <summary>
        /// Revision is a number, while Version above is a string.
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }
        [Column("_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }
        /// <summary>
        /// Declared int? so a row can carry no lock id, yet it uses the plain Column attribute,
        /// unlike _OWNER_ID below.
        /// </summary>
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }
        /// <summary>
        /// Typed as AccessLevels rather than int, unlike the access columns of the mode 11 result.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_LABEL")]
        public int Label { get; set; }
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }
        [Column("_DOCUMENT")]
        public int Document { get; set; }
        /// <summary>
        /// _DOCUMENT and _HAS_LINK arrive as int values, not bool.
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
        /// <summary>
        /// The property name DateOfModified differs from its column, _VERSION_DATE_MODIFITY.
        /// </summary>
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime DateOfModified { get; set; }
        /// <summary>
        /// This is the only column here tagged ColumnNullable, and its property is int?.
        /// </summary>
        [ColumnNullable("_OWNER_ID")]
        public int? UserOwnerId { get; set; }
        /// <summary>
        /// The GUID is kept as a string, not System.Guid.
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }
    }

    /// <summary>
    /// Field for field this matches the class above, including attribute kinds and nullability, but
    /// it is a separate type.
    /// </summary>
    public class V3_GetInfoAboutVersionMode15OutputDto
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
        public ObjectLockedVariants Locked { get; set; }
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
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
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime DateOfModified { get; set; }
        [ColumnNullable("_OWNER_ID")]
        public int? UserOwnerId { get; set; }
        [Column("_GUID")]
        public string Guid { get; set; }
    }

    public class V4_GetInfoAboutVersionMode15OutputDto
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
        public ObjectLockedVariants Locked { get; set; }
        [Column("_ID_LOCK")]
        public int? LockId { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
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
        [Column("_VERSION_DATE_MODIFITY")]
        public DateTime DateOfModified { get; set; }
        [ColumnNullable("_OWNER_ID")]
        public int? UserOwnerId { get; set; }
        [Column("_GUID")]
        public string Guid { get; set; }
        /// <summary>
        /// This is the only property V4_ adds over the other two classes.
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string Location {get;set;}

    }
}
