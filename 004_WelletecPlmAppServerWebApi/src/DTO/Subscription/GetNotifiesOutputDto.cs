/*
 * Holds one notification row, bound through Column attributes; VersionId and EventCode use
 * ColumnNullable with int?, so either may be null, while EventDate is a non-nullable DateTime.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription;

public class GetNotifiesOutputDto
{
    [ColumnNullable("_ID_VERSION")]
    public int? VersionId { get; set; }

    [Column("_TYPE")]
    public string TypeName { get; set; }
    
    [Column("_PRODUCT")]
    public string Product { get; set; }
    
    [Column("_VERSION")]
    public string VersionNumber { get; set; }
    
    [Column("_EVENTOWNER")]
    public string Owner { get; set; }

    [Column("_EVENTDATE")]
    public DateTime EventDate { get; set; }
    
    [ColumnNullable("_EVENTCODE")]
    public int? EventCode { get; set; }
}
