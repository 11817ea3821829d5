/*
 * Holds the key attribute binding rule text of a BO, together with the id read from the
 * _TYPE_BINDING_RULE_ID column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOKeyAttrBindingRuleOutputDto
{
    [Column("_TYPE_BINDING_RULE_ID")]
    public int TypeBindingRuleId { get; set; }
    [Column("_BINDING_RULE")]
    public string BindingRule { get; set; }
}
