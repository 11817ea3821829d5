/*
 * Gives a rule component id and the array of type ids in its scope.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentScopeInputDto
    {
        public int RuleComponentId { get; set; }
        public int[] Types { get; set; }
    }
}
