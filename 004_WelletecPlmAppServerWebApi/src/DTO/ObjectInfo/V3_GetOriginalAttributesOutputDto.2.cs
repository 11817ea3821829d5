/*
 * One attribute value row for an object: the row id, version id, attribute id, name, type and
 * system flag, followed by the current and original values. It also holds unit and measure ids and
 * names, plus a base value. The attribute type is read into the AttributeTypes enum, while the
 * system flag is an int.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetOriginalAttributesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_ID_VERSION")]
    public int ObjectId { get; set; }

    [Column("_ATTR_ID")]
    public int AttributeId { get; set; }

    [Column("_ATTR_NAME")]
    public string? AttributeName { get; set; }

    [Column("_ATTR_TYPE")]
    public AttributeTypes AttributeType { get; set; }

    [Column("_IS_SYSTEM")]
    public int IsSystem { get; set; }
    
    [Column("_VALUE")]
    public string? Value { get; set; }
    
    /// <summary>
    /// Kept in a separate column beside Value, so both the current and the original value are
    /// available on the same row.
    /// </summary>
    [Column("_ORIGINAL_VALUE")]
    public string? OriginalValue { get; set; }

    [Column("_ID_UNIT")]
    public string? UnitGuid { get; set; }

    [Column("_UNIT")]
    public string? Unit { get; set; }

    [Column("_ID_MEASURE")]
    public string? MeasureGuid { get; set; }

    [Column("_MEASURE")]
    public string? Measure { get; set; }

    /// <summary>
    /// Base value is a string like Value, so any numeric use must parse it.
    /// </summary>
    [Column("_BASE_VALUE")]
    public string? BaseValue { get; set; }
}
