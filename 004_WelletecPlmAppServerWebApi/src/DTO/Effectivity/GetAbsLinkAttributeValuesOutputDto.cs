/*
 * Row shape for abs link attribute values. Each property is tagged through ColumnAttribute with
 * the result column name it corresponds to. AttrType is typed as the AttributeTypes enum rather
 * than an int. The unit and measure ids, like Value, are held as strings.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsLinkAttributeValuesOutputDto
{
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    [ColumnAttribute("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    /// <summary>
    /// System is a plain int column, not a bool.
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
    /// BaseValue is kept apart from Value, and both stay text.
    /// </summary>
    [ColumnAttribute("_BASE_VALUE")]
    public string BaseValue { get; set; }
}
