/*
 * One quick parameter value of a fixed context rule: parameter type and name, the value as text,
 * its value type, and IsAnyValue held as an int.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetFixedContextRuleQuickParamValuesOutputDto
    {
        [Column("_PARAMTYPE")]
        public int ParamType { get; set; }

        [Column("_PARAMNAME")]
        public string ParamName { get; set; }

        [Column("_PARAMVALUE")]
        public string ParamValue { get; set; }

        [Column("_VALUETYPE")]
        public int ValueType { get; set; }

        [Column("_ISANYVALUE")]
        public int IsAnyValue { get; set; }
    }
}
