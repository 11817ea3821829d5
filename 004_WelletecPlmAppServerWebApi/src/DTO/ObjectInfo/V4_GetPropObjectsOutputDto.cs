/*
 * Extends the V3_GetPropObjectsOutputDto row with the object location from _OBJECT_LOCATION. Every
 * other column and enum-typed member is the same, so code that fills one shape can fill the other
 * from the same columns plus this one.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V4_GetPropObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int IdVersion { get; set; }
    [Column("_TYPE")]
    public string Type { get; set; }
    [Column("_DOCUMENT")]
    public int Document { get; set; }
    [Column("_PRODUCT")]
    public string Product { get; set; }
    [Column("_VERSION")] 
    public string Version { get; set; }
    [Column("_STATE")]
    public string State { get; set; }
    [Column("_LOCKED")]
    public ObjectLockedVariants Locked { get; set; }
    [Column("_ACCESSLEVEL")]
    public AccessLevels AccessLevel { get; set; }
    [Column("_LABEL")] 
    public int Label { get; set; }
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    [Column("_HAS_LINK")]
    public int HasLink { get; set; }
    [Column("_ID_MAIN")]
    
    public int MainId { get; set; }
    /// <summary>
    /// A plain string tagged with Column, not ColumnNullable, the same way GetTree2OutputDto_V4
    /// tags this column.
    /// </summary>
    [Column("_OBJECT_LOCATION")]
    public string Location { get; set; }
}
