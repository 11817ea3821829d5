/*
 * Carries only the id of the rule to make common.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class MakeEffRuleCommonInputDto
    {
        public int Id { get; set; }
    }
}
