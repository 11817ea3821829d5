/*
 * Describes one row of a linked-object result. Each property is tied through the Column attribute
 * to an underscore-prefixed column name, and the class carries no logic of its own.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedFast2OutputDto
{
    /// <summary>
    /// IdLink is a string here, while the otherwise similar GetLinkedFastOutputDto in this
    /// namespace holds _ID_LINK as an int.
    /// </summary>
    [Column("_ID_LINK")]
    public string IdLink { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_DOCUMENT")]
    public int Document { get; set; }

    /// <summary>
    /// The quantity bounds are nullable, so a row can report no bound at all. MinCalc and MaxCalc
    /// further down are plain doubles, which read 0 until assigned.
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

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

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
