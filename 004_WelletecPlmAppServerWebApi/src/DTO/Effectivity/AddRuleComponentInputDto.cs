/*
 * Input that carries only a rule id, which defaults to zero when unset.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class AddRuleComponentInputDto
{
    public int RuleId { get; set; }
}
