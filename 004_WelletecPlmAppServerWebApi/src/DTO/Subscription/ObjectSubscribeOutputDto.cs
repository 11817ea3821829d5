/*
 * Pairs an event code with a delivery type, both ints bound through Column attributes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Subscription;

public sealed class ObjectSubscribeOutputDto
{
    [Column("_EVENTCODE")]
    public int EventCode { get; set; }
    
    [Column("_DELIVERYTYPE")]
    public int DeliveryType { get; set; }
}
