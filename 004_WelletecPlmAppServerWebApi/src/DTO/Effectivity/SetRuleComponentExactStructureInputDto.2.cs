/*
 * Pairs a rule component id with an exact-structure flag given as a bool.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentExactStructureInputDto
    {
        public int RuleComponentId { get; set; }
        public bool ExactStructure { get; set; }
    }
}
