/*
 * Input that names one rule component by its integer id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelRuleComponentInputDto
{
    public int RuleComponentId { get; set; }
}
