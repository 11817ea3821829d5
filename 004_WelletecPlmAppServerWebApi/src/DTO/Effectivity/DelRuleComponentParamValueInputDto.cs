/*
 * Input that selects one parameter value by rule component id, integer parameter type and
 * parameter name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class DelRuleComponentParamValueInputDto
{
    public int RuleComponentId { get; set; }
    public int ParamType { get; set; }
    public string ParamName { get; set; }
}
