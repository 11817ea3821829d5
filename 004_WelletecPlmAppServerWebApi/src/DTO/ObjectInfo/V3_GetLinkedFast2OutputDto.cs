/*
 * One linked version row. It holds the link id, the version's type, state, lock and access level,
 * and link quantity data with minimum and maximum bounds and measure and unit ids and names. The
 * access level is read into AccessLevels, and the measure and unit ids are strings.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetLinkedFast2OutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_PRODUCT")]
    public string? Name { get; set; }

    [Column("_VERSION")]
    public string? Version { get; set; }

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_ID_LOCK")]
    public int LockId { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    /// <summary>
    /// Both quantity bounds are double?, so a bound that is absent from the row can stay null.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ID_MEASURE")]
    public string? MeasureId { get; set; }

    [Column("_ID_UNIT")]
    public string? UnitId { get; set; }

    [Column("_UNIT")]
    public string? Unit { get; set; }

    [Column("_MEASURE")]
    public string? Measure { get; set; }

    [Column("_GUID")]
    public string? VersionGuid { get; set; }
}
