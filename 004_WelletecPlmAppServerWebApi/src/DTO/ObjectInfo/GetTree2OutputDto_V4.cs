/*
 * Extends the GetTree2OutputDto row with the main id, the object location and a link order. It
 * renames the id properties (VersionId, TypeId, MeasureGuid and so on) but keeps the same column
 * strings. The link type and link order columns use ColumnNullable and map to int?, so they can
 * hold null, which the int form of the link type in GetTree2OutputDto cannot.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetTree2OutputDto_V4
{
    [Column("_ID_MAIN")]
    public int MainId { get; set; }
    [Column("_ID_LINK")]
    public int LinkId { get; set; }
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }
    [Column("_ID_TYPE")]
    public int TypeId { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")]
    public string Version { get; set; }
    [Column("_ID_STATE")]
    public int StateId { get; set; }
    [ColumnNullable("_ID_LINKTYPE")]
    public int? LinkTypeId { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink { get; set; }
    [Column("_ID_LOCK")]
    public int LockId { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    [Column("_LABEL")]
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }
    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }
    /// <summary>
    /// Tagged _ID_MEASURE; the value is a plain string, whatever the property name suggests.
    /// </summary>
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; }
    [Column("_ID_UNIT")]
    public string UnitGuid { get; set; }
    [Column("_UNIT")]
    public string Unit { get; set; }
    [Column("_MEASURE")]
    public string Measure { get; set; }
    [Column("_GUID")]
    public string Guid { get; set; }
    [Column("_OBJECT_LOCATION")]
    public string Location { get; set; }
    [ColumnNullable("_LINK_ORDER")]
    public int? LinkOrder { get; set; }
}
