/*
 * Result row shapes for attribute-values queries. The base type carries the attribute id, name,
 * value, base value, and unit and measure ids and names as nullable strings.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetAttributesValuesOutputDto
{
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

    [Column("_BASE_VALUE")]
    public string? BaseValue { get; set; }
}

/// <summary>
/// Inherits every base column and adds _ID_VERSION, so each value row also names its version.
/// </summary>
public class GetAttributesValuesMode1OutputDto : GetAttributesValuesOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
}
