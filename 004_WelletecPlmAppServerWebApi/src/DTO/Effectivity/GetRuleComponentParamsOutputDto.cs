/*
 * One parameter of a rule component: type, name, text value and value type, plus flags. IsAnyValue
 * and IsQuickChange are ints while IsNoValue is a bool, so these flags are not typed alike.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetRuleComponentParamsOutputDto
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

        [Column("_ISQUICKCHANGE")]
        public int IsQuickChange { get; set; }

        [Column("_ISNOVALUE")]
        public bool IsNoValue { get; set; }
    }
}
