/*
 * Output row for one member of a condition group. Each property is tagged with an
 * underscore-prefixed column name, and the entity kind is held in the same enum that the condition
 * inputs use.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetCondGroupOutputDto
    {
        [Column("_ENTY_CODE")]
        public ConditionGroupEntityTypes EntityType { get; set; }
        [Column("_ID")]
        public int EntityId { get; set; }
        [Column("_NAME")]
        public string EntityName { get; set; }
        [Column("_PROXYNAME")]
        public string ProxyEntityName { get; set; }
    }
}
