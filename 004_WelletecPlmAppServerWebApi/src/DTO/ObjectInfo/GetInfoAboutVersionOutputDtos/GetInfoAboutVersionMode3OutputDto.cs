/*
 * Attribute rows for the mode-3 version query. They resemble mode 2 but add a system flag, a base
 * value and, in V3 only, an alias. V3 also reads access level as AccessLevels instead of int, and
 * every other shared column has the same type in both classes.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;

public class GetInfoAboutVersionMode3OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    /// <summary>
    /// System is an int column, not bool, in both forms, so values other than 0 and 1 are held as
    /// they are.
    /// </summary>
    [Column("_SYSTEM")]
    public int System { get; set; }

    /// <summary>
    /// BaseValue is a second text column next to Value, typed string like Value.
    /// </summary>
    [Column("_BASE_VALUE")]
    public string BaseValue { get; set; }
}

public class V3_GetInfoAboutVersionMode3OutputDto {
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }

    [Column("_VALUE")]
    public string Value { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_SYSTEM")]
    public int System { get; set; }

    [Column("_BASE_VALUE")]
    public string BaseValue { get; set; }

    /// <summary>
    /// Alias exists only in V3, so legacy callers of mode 3 get no alias.
    /// </summary>
    [Column("_ALIAS")]
    public string Alias { get; set; }
}
