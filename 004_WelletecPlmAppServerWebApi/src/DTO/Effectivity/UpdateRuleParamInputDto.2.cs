/*
 * Names a rule parameter by rule id, type and name, with a quick-change flag and a default value
 * plus its value type.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class UpdateRuleParamInputDto
    {
        public int RuleId { get; set; }
        public int ParamType { get; set; }
        public string ParamName { get; set; }
        public bool IsQuickChange { get; set; }
        public int DefaultValueType { get; set; }
        public string DefaultValue { get; set; }
    }
}
