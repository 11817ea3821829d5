/*
 * Assigns one rule component, by id, an array of type ids.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentScopeInputDto
    {
        public int RuleComponentId { get; set; }

        public int[] Types { get; set; }
    }
}
