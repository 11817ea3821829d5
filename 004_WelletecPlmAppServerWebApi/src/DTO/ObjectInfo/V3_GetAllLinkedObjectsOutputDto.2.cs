/*
 * One row per linked object version. It holds the version, type, state and lock ids, the product
 * and version names, the label, the GUID, and int flags for usage and for parent access or lock
 * denial. The access level here is a raw int, not the AccessLevels enum.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetAllLinkedObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_PRODUCT")]
    public string? Product { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_USED")]
    public int Used { get; set; }

    [Column("_PARENT_ACCESS_DENIED")]
    public int ParentAccessDenied { get; set; }

    [Column("_PARENT_LOCK_DENIED")]
    public int ParentLockDenied { get; set; }

    [Column("_GUID")]
    public string? Guid { get; set; }
}
