/*
 * Input tying an entity to a condition group. EntityType, an enum, says which kind of entity
 * EntityId refers to, and a proxy entity name is also carried.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddConditionInputDto
    {
        public int ConditionGroupId { get; set; }
        public int EntityId { get; set; }
        public ConditionGroupEntityTypes EntityType { get; set; }
        public string ProxyEntityName { get; set; }
    }
}
