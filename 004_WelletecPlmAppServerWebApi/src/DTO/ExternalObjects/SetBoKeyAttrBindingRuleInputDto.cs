/*
 * Carries a type name, the group and concept names, and the rule text for a BO key attribute
 * binding rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoKeyAttrBindingRuleInputDto
{
    public string TypeName { get; set; }
    public string GroupName { get; set; }
    public string ConceptName { get; set; }
    public string BindingRule { get; set; }
}
