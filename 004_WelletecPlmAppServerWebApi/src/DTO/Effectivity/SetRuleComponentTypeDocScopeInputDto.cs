/*
 * Assigns one rule component, by id, an integer TypeDocScope value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentTypeDocScopeInputDto
    {
        public int RuleComponentId { get; set; }

        public int TypeDocScope { get; set; }
    }
}
