/*
 * Like the parameter input, but with a quick-change flag in place of the no-value flag, beside the
 * text value and any-value flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetRuleComponentParamValueInputDto
    {
        public int RuleComponentId { get; set; }
        public int ParamType { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public bool IsAnyValue { get; set; }
        public bool IsQuickChange { get; set; }
    }
}
