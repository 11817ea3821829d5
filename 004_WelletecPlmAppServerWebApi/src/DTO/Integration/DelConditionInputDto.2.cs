/*
 * Input for removing a condition. It has the same keys as AddConditionInputDto but no
 * ProxyEntityName.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelConditionInputDto
    {
        public int ConditionGroupId { get; set; }
        public int EntityId { get; set; }
        public ConditionGroupEntityTypes EntityType { get; set; }
    }
}
