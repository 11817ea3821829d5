/*
 * Row shape for attribute values of an abs occurrence. Each property is tagged with its result
 * column name. AttrType is the AttributeTypes enum, and the value, unit, measure and base value
 * are all strings.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsOccurrenceAttrValuesOutputDto
{
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    [ColumnAttribute("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    /// <summary>
    /// System is an int column rather than a bool.
    /// </summary>
    [ColumnAttribute("_SYSTEM")]
    public int System { get; set; }

    [ColumnAttribute("_VALUE")]
    public string Value { get; set; }

    [ColumnAttribute("_ID_UNIT")]
    public string IdUnit { get; set; }

    [ColumnAttribute("_UNIT")]
    public string Unit { get; set; }

    [ColumnAttribute("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [ColumnAttribute("_MEASURE")]
    public string Measure { get; set; }

    /// <summary>
    /// BaseValue is returned as a separate string next to Value.
    /// </summary>
    [ColumnAttribute("_BASE_VALUE")]
    public string BaseValue { get; set; }
}
