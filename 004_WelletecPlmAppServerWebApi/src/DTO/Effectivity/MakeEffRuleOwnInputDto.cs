/*
 * Input carrying only the id of the rule to act on.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class MakeEffRuleOwnInputDto
    {
        public int Id { get; set; }
    }
}
