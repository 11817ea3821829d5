/*
 * Result rows for link attribute queries. The base row maps id, name, value, type, measure and
 * unit ids and names, an integer access level and a base value. V4 reads the same columns under
 * other names and reads access level as the AccessLevels enum. It adds the object location and two
 * binding rule ids.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkAttributesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; } = default!;

    [Column("_VALUE")]
    public string Value { get; set; } = default!;

    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; } = default!;

    [Column("_MEASURE")]
    public string Measure { get; set; } = default!;

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; } = default!;

    [Column("_UNIT")]
    public string Unit { get; set; } = default!;

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_BASE_VALUE")]
    public string? BaseValue { get; set; }
}

public class V4_GetLinkAttributesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; } = default!;

    [Column("_VALUE")]
    public string Value { get; set; } = default!;

    [Column("_ATTRTYPE")]
    public AttributeTypes Type { get; set; }

    /// <summary>
    /// MeasureGuid and UnitGuid read the same _ID_MEASURE and _ID_UNIT columns that the base row
    /// exposes as IdMeasure and IdUnit.
    /// </summary>
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; } = default!;

    [Column("_MEASURE")]
    public string Measure { get; set; } = default!;

    [Column("_ID_UNIT")]
    public string UnitGuid { get; set; } = default!;

    [Column("_UNIT")]
    public string Unit { get; set; } = default!;

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_BASE_VALUE")]
    public string? BaseValue { get; set; }

    [Column("_OBJECT_LOCATION")]
    public string Location { get; set; } = default!;
    
    /// <summary>
    /// Both binding rule ids use ColumnNullable with int?, unlike the Column properties in this
    /// class, so either can be null in a row.
    /// </summary>
    [ColumnNullable("_DEPENDENT_LINK_ATTR_BR_ID")]
    public int? DependentLinkAttributeBindingRuleId { get; set; }
    [ColumnNullable("_INDEPENDENT_LINK_ATTR_BR_ID")]
    public int? IndependentLinkAttributeBindingRuleId { get; set; }
}
