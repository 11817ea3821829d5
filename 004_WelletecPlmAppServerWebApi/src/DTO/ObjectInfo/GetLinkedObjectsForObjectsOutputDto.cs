/*
 * Holds one row of links found for a set of objects: the link, its parent and child ids, link
 * type, the linked object's type, product, version and state, quantity limits, access, label,
 * lock, document flag, unit and measure, calculated limits and a guid, all bound by Column
 * attributes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsForObjectsOutputDto
{
    [Column("_ID_LINK")]
    public int IdLink { get; set; }
        
    [Column("_ID_PARENT")]
    public int IdParent { get; set; }
        
    [Column("_ID_CHILD")]
    public int IdChild { get; set; }
        
    [Column("_ID_LINK_TYPE")]
    public int IdLinkType { get; set; }
    
    [Column("_LINK_TYPE_NAME")]
    public string LinkTypeName { get; set; }
        
    [Column("_ID_TYPE")]
    public int IdType { get; set; }
    
    [Column("_PRODUCT")]
    public string Product { get; set; }
        
    [Column("_VERSION")]
    public string Version { get; set; }
        
    [Column("_ID_STATE")]
    public int IdState { get; set; }
    
    /// <summary>
    /// The entered limits are nullable doubles, while MinCalc and MaxCalc below are plain doubles.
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
    
    [Column("_DOCUMENT")]
    public int Document { get; set; }

    [Column("_ID_UNIT")]
    public string IdUnit { get; set; }

    [Column("_ID_MEASURE")]
    public string IdMeasure { get; set; }
    
    [Column("_UNIT")]
    public string Unit { get; set; }

    [Column("_MEASURE")]
    public string Measure { get; set; }

    [Column("_MIN_CALC")]
    public double MinCalc { get; set; }

    [Column("_MAX_CALC")]
    public double MaxCalc { get; set; }
    
    /// <summary>
    /// The _GUID column is kept as a string here, not as System.Guid.
    /// </summary>
    [Column("_GUID")]
    public string Guid { get; set; }
}
