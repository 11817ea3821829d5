/*
 * Property row like GetPropObjectsOutputDto, with the same columns plus _ID_MAIN, but lock and
 * access level are read into ObjectLockedVariants and AccessLevels rather than ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Json.Serialization;
using Welletec.Plm.Common.Mapping; 

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

public class V3_GetPropObjectsOutputDto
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
    /// <summary>
    /// The blank line after the tag changes nothing; the attribute still applies to MainId.
    /// </summary>
    [Column("_ID_MAIN")]
    
    public int MainId { get; set; }
}
