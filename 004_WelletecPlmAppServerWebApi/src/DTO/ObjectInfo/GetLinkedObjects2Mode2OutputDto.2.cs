/*
 * Holds one row of a linked-object result keyed by version rather than by link. It adds an
 * _ASSEMBLY string and an _USAGE number to the product, state, quantity, label and lock fields.
 * Nothing here transforms the values, which are bound to columns only by the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjects2Mode2OutputDto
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

    [Column("_ASSEMBLY")]
    public string Assembly { get; set; }

    /// <summary>
    /// Nullable bounds let a row report a missing minimum or maximum as null instead of 0.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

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
