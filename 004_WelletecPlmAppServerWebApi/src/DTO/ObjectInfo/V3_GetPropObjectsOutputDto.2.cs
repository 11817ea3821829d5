/*
 * One object version row for a property lookup. It holds the version id, the type, product,
 * version and state names, and the main id. Lock state and access level are read into enums, while
 * the label, document and has-link flags stay ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetPropObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_TYPE")]
    public string? Type { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_PRODUCT")]
    public string? Product { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_STATE")]
    public string? State { get; set; }

    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string? LabelName { get; set; }

    [Column("_HAS_LINK")]
    public int HasLink { get; set; }

    [Column("_ID_MAIN")]
    public int MainId { get; set; }
}
