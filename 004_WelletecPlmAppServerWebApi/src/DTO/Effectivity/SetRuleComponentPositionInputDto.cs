/*
 * Gives one rule component, by id, a new integer position.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentPositionInputDto
    {
        public int RuleComponentId { get; set; }

        public int Position { get; set; }
    }
}
