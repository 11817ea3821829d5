/*
 * Input carrying only the id of the rule to act on.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class MakeEffRuleCommonInputDto
    {
        public int Id { get; set; }
    }
}
