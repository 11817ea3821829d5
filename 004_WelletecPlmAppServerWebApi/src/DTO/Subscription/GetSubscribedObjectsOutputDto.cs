/*
 * Holds one subscribed-object row, bound through Column attributes; unlike GetNotifiesOutputDto,
 * VersionId is a plain int here. AccessLevel, Label and Locked are ints, and LabelName is a
 * separate string column next to Label.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription;

public class GetSubscribedObjectsOutputDto
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }
    
    [Column("_TYPE")]
    public string Type { get; set; }
    
    [Column("_STATE")]
    public string State { get; set; }
    
    [Column("_PRODUCT")]
    public string Product { get; set; }
    
    [Column("_VERSION")]
    public string Version { get; set; }
    
    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }
    
    [Column("_LABEL")]
    public int Label { get; set; }
    
    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }
    
    [Column("_LOCKED")]
    public int Locked { get; set; }
}
