/*
 * Names a rule component parameter by type and name, with a text value and separate any-value and
 * no-value flags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentParamInputDto
    {
        public int RuleComponentId { get; set; }
        public int ParamType { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public bool IsAnyValue { get; set; }
        public bool IsNoValue { get; set; }
    }
}
