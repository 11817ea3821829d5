/*
 * Pairs a rule component id with its integer position.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentPositionInputDto
    {
        public int RuleComponentId { get; set; }
        public int Position { get; set; }
    }
}
