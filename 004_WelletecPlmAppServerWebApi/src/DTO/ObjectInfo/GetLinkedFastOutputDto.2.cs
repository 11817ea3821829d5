/*
 * Holds one row of a linked-object result keyed by an int _ID_LINK. Type and state come as names
 * (_TYPE, _STATE) rather than the numeric ids used by GetLinkedFast2OutputDto. Every value is
 * bound to its column by the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedFastOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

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

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    /// <summary>
    /// MinQuantity and MaxQuantity accept null. MinCalc and MaxCalc are non-nullable doubles that
    /// read 0 until set.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    
    [Column("_LOCKED")]
    private int Locked { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_MIN_CALC")]
    public double MinCalc { get; set; }

    [Column("_MAX_CALC")]
    public double MaxCalc { get; set; }

}
