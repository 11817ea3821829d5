/*
 * Sets the ExactStructure flag of one rule component, given by id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentExactStructureInputDto
    {
        public int RuleComponentId { get; set; }

        public bool ExactStructure { get; set; }
    }
}
