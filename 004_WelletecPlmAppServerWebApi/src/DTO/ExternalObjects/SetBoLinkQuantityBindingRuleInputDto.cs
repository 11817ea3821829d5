/*
 * Carries the same fields as SetBoLinkBindingRuleInputDto, plus a PropertyName, for a BO link
 * quantity binding rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoLinkQuantityBindingRuleInputDto 
{
    public string TypeName { get; set; }
    public string GroupName { get; set; }
    public string ConceptName { get; set; }
    public string ChildTypeName { get; set; }
    public string LinkName { get; set; }
    public string PropertyName { get; set; }
    public string BindingRule { get; set; }
}
