/*
 * One row in a version list fetched by main id. It holds the version's ids, names, creation date,
 * state, revision, lock, access level and label, along with its parent version, owner, sync date
 * and source organization. Two separate date columns track changes: one for sync and one for the
 * version itself.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetVersionListByMainIdOutputDto
{
    [Column("_ID_VERSION")]
    public int Id { get; set; }
    [Column("_ID_TYPE")]
    public int TypeId { get; set; }
    [Column("_PRODUCT")]
    public string? Name { get; set; }
    [Column("_VERSION")]
    public string? Version { get; set; }
    [Column("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }
    [Column("_ID_STATE")]
    public int StateId { get; set; }
    [Column("_REVISION")]
    public int Revision { get; set; }
    [Column("_ID_LOCK")]
    public int LockId { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }
    [Column("_ID_PARENTVERSION")]
    public int ParentVersionId { get; set; }
    [ColumnNullable("_OWNER_ID")]
    public int? OwnerUserId { get; set; }
    /// <summary>
    /// Declared non-nullable but initialised with null!, so it stays null until a value is
    /// assigned; the same holds for OwnerUserFullName.
    /// </summary>
    [Column("_OWNER")]
    public string OwnerUserLogin { get; set; } = null!;
    [Column("_OWNER_FULLNAME")]
    public string OwnerUserFullName { get; set; } = null!;
    /// <summary>
    /// Nullable sync-change date from _DATEMODIFITY, kept apart from LastChangedDate, which comes
    /// from _VERSION_DATE_MODIFITY.
    /// </summary>
    [ColumnNullable("_DATEMODIFITY")]
    public DateTime? SyncLastChangedDate { get; set; }
    [Column("_SOURCE")]
    public string? SourceOrganizationName { get; set; }
    [Column("_VERSION_DATE_MODIFITY")]
    public DateTime LastChangedDate { get; set; }
}
