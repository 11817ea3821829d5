/*
 * One result row of a simple object search. It holds the version, type, state and lock ids, the
 * product and version names, the revision, the access level read into AccessLevels, and the label
 * with its name. A has-link flag is kept as an int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch;

public class V3_FindObjectsSimpleOutputDto
{
    [Column("_ID_VERSION")]
    public int Id { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_PRODUCT")]
    public string? Name { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_HAS_LINK")]
    public int HasLink { get; set; }

    [Column("_ID_LOCK")]
    public int LockId { get; set; }
}
