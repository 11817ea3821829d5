/*
 * Carries the type, group and concept names, the child type name, the link name and the rule text
 * for a BO link binding rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoLinkBindingRuleInputDto
{
    public string TypeName { get; set; }
    public string GroupName { get; set; }
    public string ConceptName { get; set; }
    public string ChildTypeName { get; set; }
    public string LinkName { get; set; }
    public string BindingRule { get; set; }
}
