/*
 * Holds one linked-object row with names rather than ids for type and state, plus the link,
 * version, quantity limits, unit, access level, label, lock variant and link order.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
public sealed class GetLinkedObjectsDao
{
    /// <summary>
    /// _ID_LINK is bound with ColumnNullable and typed int?, so a row can come without a link id.
    /// </summary>
    [ColumnNullable("_ID_LINK")]
    public int? IdLink { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_TYPE_ORDER")]
    public int? TypeOrder { get; set; }

    [Column("_TYPE")]
    public string TypeName { get; set; }

    /// <summary>
    /// _DOCUMENT is read as a bool here, where GetLinkedObjectsOutputDto reads the same column as
    /// an int.
    /// </summary>
    [Column("_DOCUMENT")]
    public bool IsDocument { get; set; }

    [Column("_STATE")]
    public string StateName { get; set; }

    [Column("_PRODUCT")]
    public string ProductName { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }

    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }

    [ColumnNullable("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }

    [ColumnNullable("_LINK_ORDER")]
    public int? LinkOrder { get; set; }
}
