/*
 * Describes one node of a tree result by ids rather than names: version, link, type, state, link
 * type and lock all come back as numbers, and measures and units come back as strings. AccessLevel
 * is read into the AccessLevels type, while HasLink, IdLock and Label stay ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetTree2OutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    [Column("_ID_LINK")]
    public int IdLink { get; set; }
    [Column("_ID_TYPE")]
    public int IdType { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_ID_STATE")]
    public int IdState { get; set; }
    [Column("_ID_LINKTYPE")]
    public int IdLinkType { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink { get; set; }
    [Column("_ID_LOCK")]
    public int IdLock { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    /// <summary>
    /// The quantity bounds are nullable doubles, so an absent bound is distinct from zero, although
    /// they use the plain Column tag rather than ColumnNullable.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }
    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }
    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }
    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }
    [Column("_UNIT")]
    public string Unit { get; set; }
    [Column("_MEASURE")]
    public string Measure { get; set; }
    [Column("_GUID")]
    public string Guid { get; set; }
}
