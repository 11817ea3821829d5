/*
 * Carries a type name, the old and new group and concept names, and the rule text for updating a
 * BO type binding rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateBOTypeBindingRuleInputDto
{
    public string TypeName { get; set; }
    public string OldGroupName { get; set; }
    public string OldConceptName { get; set; }
    public string NewGroupName{ get; set; }
    public string NewConceptName { get; set; }
    public string BindingRule { get; set; }
}
