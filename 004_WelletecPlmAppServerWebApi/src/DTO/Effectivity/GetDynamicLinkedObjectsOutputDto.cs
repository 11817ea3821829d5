/*
 * Row shape for one object reached through a link during dynamic selection. It carries the link
 * and its type, the linked object's identity, type, state and versions, its dates, owner, lock and
 * access level, optional quantity bounds with unit and measure, and the rule-check fields. Each
 * property is tied to a result column by the name in ColumnAttribute.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetDynamicLinkedObjectsOutputDto
{
    /// <summary>
    /// LinkId identifies the link itself, while MainID and LinkedVersionId identify objects on it.
    /// </summary>
    [ColumnAttribute("_LINK_ID")]
    public int LinkId { get; set; }

    [ColumnAttribute("_MAIN_ID")]
    public int MainID { get; set; }

    [ColumnAttribute("_PRODUCT")]
    public string Product { get; set; }

    [ColumnAttribute("_TYPE_ID")]
    public int TypeId { get; set; }

    [ColumnAttribute("_TYPE_NAME")]
    public string TypeName { get; set; }

    [ColumnAttribute("_IS_DOCUMENT")]
    public int IsDocument { get; set; }

    /// <summary>
    /// IdVersions is text, unlike the single int LinkedVersionId further down, so the caller cannot
    /// read it as a number.
    /// </summary>
    [ColumnAttribute("_ID_VERSIONS")]
    public string IdVersions { get; set; }

    [ColumnAttribute("_ID_STATE")]
    public int IdState { get; set; }

    [ColumnAttribute("_STATE_NAME")]
    public string StateName { get; set; }

    [ColumnAttribute("_VERSIONS")]
    public string Versions { get; set; }

    /// <summary>
    /// These DateTime values are not nullable, so an unset one holds DateTime.MinValue.
    /// </summary>
    [ColumnAttribute("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    [ColumnAttribute("_MODIFIED")]
    public DateTime Modified { get; set; }

    [ColumnAttribute("_OWNER_ID")]
    public int OwnerId { get; set; }

    /// <summary>
    /// LinkTypeId is the link's type, kept apart from TypeId, which is the object type.
    /// </summary>
    [ColumnAttribute("_LINK_TYPE_ID")]
    public int LinkTypeId { get; set; }

    [ColumnAttribute("_LINKED_VERSION_ID")]
    public int LinkedVersionId { get; set; }

    [ColumnAttribute("_ID_LOCK")]
    public int IdLock { get; set; }

    [ColumnAttribute("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    /// <summary>
    /// LinkDirection is an int code whose values are not listed in this class.
    /// </summary>
    [ColumnAttribute("_LINK_DIRECTION")]
    public int LinkDirection { get; set; }

    /// <summary>
    /// MinQuantity and MaxQuantity are the only nullable numbers here, so a bound can hold no value
    /// instead of zero.
    /// </summary>
    [ColumnAttribute("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [ColumnAttribute("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    /// <summary>
    /// The measure and unit ids are strings, the same as in the attribute value rows.
    /// </summary>
    [ColumnAttribute("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [ColumnAttribute("_ID_UNIT")]
    public string IdUnit { get; set; }

    [ColumnAttribute("_UNIT")]
    public string Unit { get; set; }

    [ColumnAttribute("_MEASURE")]
    public string Measure { get; set; }

    /// <summary>
    /// Идентификатор версии, которая прошла проверку на текущем этапе
    /// </summary>
    [ColumnAttribute("_RULE_STRING_ID")]
    public int RuleStringId { get; set; }

    /// <summary>
    /// Тип фиксации, определяющий параметр разработки по которым была выполнена
    /// проверка на текущем этапе
    /// </summary>
    [ColumnAttribute("_FIXED_BY")]
    public int FixedBy { get; set; }

    /// <summary>
    /// Признак прохождения связанного объекта, если в структуре при установленном
    /// признаке DYN_STRUCT_LOADER_OPTIONS_ONLY_PASSED_VERSIONS
    /// значения атрибута:
    /// 0 – не прошел проверку
    /// 1 – прошел проверку
    /// </summary>
    [ColumnAttribute("_PASSED_VERSIONS")]
    public int PassedVersions { get; set; }
}
