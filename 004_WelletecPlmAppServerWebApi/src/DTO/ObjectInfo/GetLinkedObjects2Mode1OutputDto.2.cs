/*
 * Carries one row of a linked-object result. Unlike the Mode2 and Mode3 shapes, it includes the
 * link id, a _TYPE_ORDER value and a revision. Each property is matched to its column name through
 * the Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjects2Mode1OutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

    [Column("_TYPE_ORDER")]
    public int TypeOrder { get; set; }

    [Column("_ID_TYPE")]
    public int IdType { get; set; }

    [Column("_PRODUCT")]
    public string Product { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }
    
    [Column("_ID_STATE")]
    public int IdState { get; set; }

    [Column("_REVISION")]
    public int Revision { get; set; }

    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    /// <summary>
    /// The GUID is held as a plain string, with no parsing or format check in this class.
    /// </summary>
    [Column("_GUID")]
    public string Guid { get; set; }
}
