/*
 * Describes one rule component parameter: its type, name, text value, value type and three flags,
 * each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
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
        /// <summary>
        /// IsAnyValue and IsQuickChange are ints, while IsNoValue below is a bool, so the first two
        /// hold numbers and the last holds true or false.
        /// </summary>
        [Column("_ISANYVALUE")]
        public int IsAnyValue { get; set; }
        [Column("_ISQUICKCHANGE")]
        public int IsQuickChange { get; set; }
        [Column("_ISNOVALUE")]
        public bool IsNoValue { get; set; }
    }
}
