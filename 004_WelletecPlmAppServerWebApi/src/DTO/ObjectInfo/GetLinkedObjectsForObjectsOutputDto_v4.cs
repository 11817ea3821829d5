/*
 * Holds the same link row as GetLinkedObjectsForObjectsOutputDto, with the same columns and
 * property names, and adds the object's location text and an optional link order.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class GetLinkedObjectsForObjectsOutputDto_V4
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
    /// Entered limits are nullable doubles, whereas MinCalc and MaxCalc are plain doubles.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double? MinQuantity { get; set; }
    
    [Column("_MAX_QUANTITY")]
    public double? MaxQuantity { get; set; }
    
    /// <summary>
    /// AccessLevel stays a raw int here rather than the AccessLevels enum used by
    /// GetLObjsOutputDto_V4.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
    
    [Column("_LABEL")]
    public int Label { get; set; }
    
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_ID_LOCK")]
    public int IdLock { get; set; }
    
    /// <summary>
    /// Document is read as an int, not a bool.
    /// </summary>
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
    
    [Column("_GUID")]
    public string Guid { get; set; }
    
    [Column("_OBJECT_LOCATION")]
    public string Location { get; set; }
    
    /// <summary>
    /// Only _LINK_ORDER uses ColumnNullable in this type, matching its int? type; a row without an
    /// order leaves LinkOrder null.
    /// </summary>
    [ColumnNullable("_LINK_ORDER")]
    public int? LinkOrder { get; set; }
}
