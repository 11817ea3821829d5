/*
 * Holds one subscription row: an event code plus Email and NetSend, both held as int rather than
 * bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription;

public class GetSubscribesOutputDto
{
    [Column("_EVENTCODE")]
    public int EventCode { get; set; }
    
    [Column("_EMAIL")]
    public int Email { get; set; }
    
    [Column("_NETSEND")]
    public int NetSend { get; set; }
}
