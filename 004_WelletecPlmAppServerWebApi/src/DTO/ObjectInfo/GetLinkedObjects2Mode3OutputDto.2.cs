/*
 * Matches GetLinkedObjects2Mode2OutputDto column for column, except that it has no _ASSEMBLY
 * field. Every property is bound to its result column by the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjects2Mode3OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    /// <summary>
    /// _ID_MEASURE is typed as a string rather than an int, unlike the numeric type and state ids
    /// above.
    /// </summary>
    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_USAGE")]
    public int Usage { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_GUID")]
    public string Guid { get; set; }
}
