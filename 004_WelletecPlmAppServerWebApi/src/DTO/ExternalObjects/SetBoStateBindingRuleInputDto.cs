/*
 * Carries the type, group and concept names and the rule text for a BO state binding rule; it has
 * the same fields as the key attribute request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoStateBindingRuleInputDto
{
    public string TypeName { get; set; }
    public string GroupName { get; set; }
    public string ConceptName { get; set; }
    public string BindingRule { get; set; }
}
