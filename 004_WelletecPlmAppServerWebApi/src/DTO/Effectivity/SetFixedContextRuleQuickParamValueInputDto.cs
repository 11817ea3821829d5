/*
 * Input for one quick parameter value of a fixed context: int type, name, text value and a bool
 * IsAnyValue.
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
