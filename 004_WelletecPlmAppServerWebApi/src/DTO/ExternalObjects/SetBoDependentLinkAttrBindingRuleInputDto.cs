/*
 * Carries the same fields as SetBoDependentAttributeBindingRuleInputDto, plus a ParentTypeName and
 * a LinkName for a BO dependent link attribute rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoDependentLinkAttrBindingRuleInputDto
{
    public string TypeName { get; set; }
    public string GroupName { get; set; }
    public string ConceptName { get; set; }
    public string ParentTypeName { get; set; }
    public string LinkName { get; set; }
    public string AttributeName { get; set; }
    public bool AllowEdit { get; set; }
    public string BindingRule { get; set; }
}
