using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// One attribute value row of an occurrence. The column set is the same as in the abs link and abs
/// occurrence value DTOs.
/// </summary>
public class GetOccurrenceAttrValuesOutputDto
{
    /// <summary>
    /// Идентификатор атрибута
    /// </summary>
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Имя атрибута
    /// </summary>
    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Тип атрибута
    /// </summary>
    [ColumnAttribute("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    /// <summary>
    /// 0 – не системный атрибут, 1 – системный
    /// </summary>
    [ColumnAttribute("_SYSTEM")]
    public int System { get; set; }

    /// <summary>
    /// Значение атрибута
    /// </summary>
    [ColumnAttribute("_VALUE")]
    public string Value { get; set; }

    /// <summary>
    /// Идентификатор ед. измерения
    /// </summary>
    [ColumnAttribute("_ID_UNIT")]
    public string IdUnit { get; set; }

    /// <summary>
    /// Обозначение ед. измерения
    /// </summary>
    [ColumnAttribute("_UNIT")]
    public string Unit { get; set; }

    /// <summary>
    /// Идентификатор вида измерения
    /// </summary>
    [ColumnAttribute("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    /// <summary>
    /// Обозначение вида измерения
    /// </summary>
    [ColumnAttribute("_MEASURE")]
    public string Measure { get; set; }

    /// <summary>
    /// Значение атрибута в базовой ед. измерения
    /// </summary>
    [ColumnAttribute("_BASE_VALUE")]
    public string BaseValue { get; set; }
}
