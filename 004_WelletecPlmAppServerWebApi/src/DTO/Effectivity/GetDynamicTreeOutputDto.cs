/*
 * Describes one row of the dynamic tree result in its older form, where access level and link
 * direction stay raw int values and property names follow the columns closely, such as MainID,
 * IdState and IdLock.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// Строка динамического дерева (prGetDynamicTree)
/// </summary>
public class GetDynamicTreeOutputDto
{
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
    public bool IsDocument { get; set; }

    [ColumnAttribute("_VERSION_ID")]
    public int VersionId { get; set; }

    [ColumnAttribute("_ID_STATE")]
    public int IdState { get; set; }

    [ColumnAttribute("_STATE_NAME")]
    public string StateName { get; set; }

    [ColumnAttribute("_VERSION")]
    public string Version { get; set; }

    [ColumnAttribute("_DATEOFCREATE")]
    public DateTime DateOfCreate { get; set; }

    [ColumnAttribute("_MODIFIED")]
    public DateTime Modified { get; set; }

    /// <summary>
    /// ColumnNullable paired with int? lets a null _OWNER_ID stay null; the plain Column properties
    /// such as LinkTypeId are non-nullable value types.
    /// </summary>
    [ColumnNullable("_OWNER_ID")]
    public int? OwnerId { get; set; }

    [ColumnAttribute("_LINK_TYPE_ID")]
    public int LinkTypeId { get; set; }

    [ColumnAttribute("_FIXED_VERSION_ID")]
    public int FixedVersionId { get; set; }

    [ColumnAttribute("_LINKED_VERSION_ID")]
    public int LinkedVersionId { get; set; }

    [ColumnNullable("_ID_LOCK")]
    public int? IdLock { get; set; }

    /// <summary>
    /// Kept as int here, while GetDynamicTreeOutputDto_V4 reads the same _ACCESSLEVEL column into
    /// the AccessLevels enum.
    /// </summary>
    [ColumnAttribute("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [ColumnAttribute("_LINK_DIRECTION")]
    public int LinkDirection { get; set; }

    /// <summary>
    /// Both quantity bounds are nullable doubles, so a null bound stays null rather than becoming
    /// 0.
    /// </summary>
    [ColumnNullable("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [ColumnNullable("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    /// <summary>
    /// IdMeasure and IdUnit are strings; the V4 row reads the same columns into MeasureGuid and
    /// UnitGuid.
    /// </summary>
    [ColumnAttribute("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [ColumnAttribute("_ID_UNIT")]
    public string IdUnit { get; set; }

    [ColumnAttribute("_UNIT")]
    public string Unit { get; set; }

    [ColumnAttribute("_MEASURE")]
    public string Measure { get; set; }

    [ColumnAttribute("_GUID")]
    public string Guid { get; set; }
}
