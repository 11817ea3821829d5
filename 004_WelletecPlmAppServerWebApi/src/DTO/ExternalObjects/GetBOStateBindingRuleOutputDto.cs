/*
 * Holds the state binding rule text of a BO and its _TYPE_BINDING_RULE_ID, in the same shape as
 * the key attribute rule row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class GetBOStateBindingRuleOutputDto
{
    [Column("_TYPE_BINDING_RULE_ID")]
    public int TypeBindingRuleId { get; set; }
    [Column("_BINDING_RULE")]
    public string BindingRule { get; set; }
}
