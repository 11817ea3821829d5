/*
 * Holds one row of a linked-objects result, like GetLObjsOutputDto but with LinkId-style property
 * names, an added _ID_MAIN column, no label columns, the AccessLevels enum for access level and a
 * link order.
 */
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLObjsOutputDto_V4
{
    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ID_MAIN")]
    public int MainId { get; set; }

    [Column("_ID_TYPE")]
    public int TypeId { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_ID_STATE")]
    public int StateId { get; set; }

    [Column("_ID_LINKTYPE")]
    public int LinkTypeId { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    
    [Column("_ID_LOCK")]
    public int LockId { get; set; }

    [Column("_IS_NEW")]
    public int IsNew { get; set; }
    
    /// <summary>
    /// _LINK_ORDER is bound with ColumnNullable and typed int?, so a row without an order keeps
    /// LinkOrder null.
    /// </summary>
    [ColumnNullable("_LINK_ORDER")]
    public int? LinkOrder { get; set; }
}
