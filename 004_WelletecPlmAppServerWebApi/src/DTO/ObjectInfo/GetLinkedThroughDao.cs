/*
 * Holds one linked-through row: version id, type and state names, product, version, quantity
 * limits, measure guid, usage version id, access level, label and lock, each bound by a Column
 * attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public sealed class GetLinkedThroughDao
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }
    
    [Column("_TYPE")]
    public string TypeName { get; set; }
    
    [Column("_DOCUMENT")]
    public bool IsDocument { get; set; }
    
    [Column("_STATE")]
    public string StateName { get; set; }
    
    [Column("_PRODUCT")]
    public string ProductName { get; set; }
    
    [Column("_VERSION")]
    public string Version { get; set; }
    
    /// <summary>
    /// Quantity limits are plain doubles here, not nullable as in GetLObjsOutputDto.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }
    
    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }
    
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; }
    
    [Column("_USAGE")]
    public int UsageVersionId { get; set; }
    
    /// <summary>
    /// Access level and lock come as the AccessLevels and ObjectLockedVariants enums.
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }
    
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }
}
