/*
 * One mode 15 row that describes an object version in full: its id, type, product, version and
 * state names, revision, lock, access level, label, document and link flags, dates, owner and
 * GUID. Lock state and access level are read into enums, while the label, document and has-link
 * flags stay ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode15OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_PRODUCT")]
    public string? Product { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_STATE")]
    public string? State { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }

    /// <summary>
    /// Nullable, so a row with no lock id can hold null instead of a number.
    /// </summary>
    [Column("_ID_LOCK")]
    public int? LockId { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_HAS_LINK")]
    public int HasLink { get; set; }

    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    [Column("_VERSION_DATE_MODIFITY")]
    public DateTime DateOfModified { get; set; }

    /// <summary>
    /// Marked ColumnNullable and typed int?, so a row without an owner can hold null.
    /// </summary>
    [ColumnNullable("_OWNER_ID")]
    public int? UserOwnerId { get; set; }

    [Column("_GUID")]
    public string? Guid { get; set; }
}
