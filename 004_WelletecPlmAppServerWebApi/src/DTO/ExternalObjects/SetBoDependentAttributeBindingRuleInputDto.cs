/*
 * Carries the type, group and concept names, the attribute name, an AllowEdit flag and the rule
 * text for a BO dependent attribute binding rule.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class SetBoDependentAttributeBindingRuleInputDto
    {
        public string TypeName { get; set; }
        public string GroupName { get; set; }
        public string ConceptName { get; set; }
        public string AttributeName { get; set; }
        public bool AllowEdit { get; set; }
        public string BindingRule { get; set; }
    }
