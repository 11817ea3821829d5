/*
 * Defines two row shapes for the mode-1 link query result, a legacy one and a V3 one. Each
 * property carries a Column attribute naming its result column. The two classes have the same
 * columns and types, so a change to one list needs the same change in the other.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos;

public class GetInfoAboutLinkMode1OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// MinQuantity and MaxQuantity are declared double? so either bound can hold no value.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }
}

public class V3_GetInfoAboutLinkMode1OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }
}
