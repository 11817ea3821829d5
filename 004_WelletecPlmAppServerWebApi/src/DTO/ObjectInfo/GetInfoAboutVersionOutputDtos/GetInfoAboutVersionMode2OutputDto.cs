/*
 * Attribute rows for the mode-2 version query: id, name, text value, attribute type, access level,
 * and unit and measure as id-and-name pairs. The two classes differ only in access level, which
 * the legacy class reads as int and V3 reads as AccessLevels.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

/// <summary>
/// The legacy form reads name, value, unit and measure as strings, as V3 does, since those columns
/// are text.
/// </summary>
public class GetInfoAboutVersionMode2OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    /// <summary>
    /// AttrType is already the AttributeTypes enum in the legacy form, matching V3.
    /// </summary>
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    /// <summary>
    /// Unit and measure ids are strings, not ints, so an id is held exactly as text.
    /// </summary>
    [Column("_ID_UNIT")]
    public string UnitId { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_ID_MEASURE")]
    public string MeasureId { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }
}

public class V3_GetInfoAboutVersionMode2OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_ID_UNIT")]
    public string UnitId { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_ID_MEASURE")]
    public string MeasureId { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }
}
