/*
 * Holds one row of a linked-objects result; each property is bound through its Column attribute to
 * the named result column, covering the link, linked version, type, state, product, version text,
 * access level, label, lock and new flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLObjsOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }

    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }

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

    /// <summary>
    /// Both quantity limits are nullable, so an absent limit stays null rather than becoming zero.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }
    
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }

    [Column("_IS_NEW")]
    public int IsNew { get; set; }
}
