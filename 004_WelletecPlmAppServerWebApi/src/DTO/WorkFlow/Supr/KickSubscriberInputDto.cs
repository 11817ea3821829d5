/*
 * Holds a task id and a subscriber id as a single request input; either one defaults to 0 if it is
 * never assigned.
 */
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr 
{
    public class KickSubscriberInputDto
    {
        public int TaskId { get; set; }
        
        public int SubscriberId { get; set; }
    }
}
