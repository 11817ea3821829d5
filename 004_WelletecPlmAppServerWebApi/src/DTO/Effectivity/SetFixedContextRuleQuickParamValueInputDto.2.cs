/*
 * Names a rule parameter within a fixed context by type and name, with its text value and an
 * any-value flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class SetFixedContextRuleQuickParamValueInputDto
    {
        public int FixedContextId { get; set; }
        public int ParamType { get; set; }
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public bool IsAnyValue { get; set; }
    }
}
