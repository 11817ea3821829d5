/*
 * Carries only the id of the rule to make own.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class MakeEffRuleOwnInputDto
    {
        public int Id { get; set; }
    }
}
