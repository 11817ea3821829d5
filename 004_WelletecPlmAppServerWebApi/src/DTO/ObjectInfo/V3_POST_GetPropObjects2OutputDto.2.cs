/*
 * Holds two row types that read the same thirteen columns with the same property types and differ
 * only in their property names. The GET form mirrors the column names, such as IdVersion and
 * Product, while the POST form uses shorter names such as Id, TypeId and Name. Any change to the
 * column set must be made in both classes to keep them aligned.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

/// <summary>
/// GET-named variant whose property names follow the columns, for example _ID_STATE maps to IdState
/// and _ID_LOCK to IdLock.
/// </summary>
public class V3_GET_GetPropObjects2OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_PRODUCT")]
    public string? Product { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_HAS_LINK")]
    public int HasLink { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_GUID")]
    public string? Guid { get; set; }

    [Column("_ID_MAIN")]
    public int MainId { get; set; }
}

/// <summary>
/// POST-named variant in which the same columns land in Id, TypeId, Name, StateId and LockId.
/// </summary>
public class V3_POST_GetPropObjects2OutputDto
{
    [Column("_ID_VERSION")]
    public int Id { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_PRODUCT")]
    public string? Name { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_HAS_LINK")]
    public int HasLink { get; set; }

    [Column("_ID_LOCK")]
    public int LockId { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_GUID")]
    public string? Guid { get; set; }

    [Column("_ID_MAIN")]
    public int MainId { get; set; }
}
