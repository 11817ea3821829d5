/*
 * Pairs a rule component id with an integer type document scope.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentTypeDocScopeInputDto
    {
        public int RuleComponentId { get; set; }
        public int TypeDocScope { get; set; }
    }
}
