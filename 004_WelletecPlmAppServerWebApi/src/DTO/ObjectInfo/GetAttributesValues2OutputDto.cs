/*
 * Result row for an attribute-values query that also reports which version each value belongs to.
 * Value, base value, unit and measure ids and names are all read as nullable strings.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetAttributesValues2OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_VALUE")]
    public string? Value { get; set; }

    [Column("_ID_UNIT")]
    public string? IdUnit { get; set; }

    [Column("_UNIT")]
    public string? Unit { get; set; }

    [Column("_ID_MEASURE")]
    public string? IdMeasure { get; set; }

    [Column("_MEASURE")]
    public string? Measure { get; set; }

    /// <summary>
    /// BaseValue is read as its own string column next to Value; nothing here converts one into the
    /// other.
    /// </summary>
    [Column("_BASE_VALUE")]
    public string? BaseValue { get; set; }
}
