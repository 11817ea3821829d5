/*
 * V3 row shape for the mode-15 version query. It describes one version with its type, product,
 * state, revision, lock, access level, label, document and link flags, dates, owner and GUID.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class V3_GetInfoAboutVersionMode15OutputDto {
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

    /// <summary>
    /// _ID_LOCK and _OWNER_ID use ColumnNullable with int?, so the row can hold null rather than a
    /// number when it has no lock id or owner id.
    /// </summary>
    [ColumnNullable("_ID_LOCK")]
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

    /// <summary>
    /// Guid is held as a string, not System.Guid, so no GUID parsing happens in this class.
    /// </summary>
    [Column("_GUID")]
    public string Guid { get; set; }
}
