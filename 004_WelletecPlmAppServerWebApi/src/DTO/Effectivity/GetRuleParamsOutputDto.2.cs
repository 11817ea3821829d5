/*
 * Describes one rule parameter: its type, name, value type, a quick-change flag and a default
 * value with its own value type, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetRuleParamsOutputDto
    {
        [Column("_PARAMTYPE")]
        public int ParamType { get; set; }
        [Column("_PARAMNAME")]
        public string ParamName { get; set; }
        [Column("_VALUETYPE")]
        public int ValueType { get; set; }
        /// <summary>
        /// A bool here, unlike the int IsQuickChange on rule component parameters.
        /// </summary>
        [Column("_ISQUICKCHANGE")]
        public bool IsQuickChange { get; set; }
        [Column("_DEFAULTVALUETYPE")]
        public int DefaultValueType { get; set; }
        [Column("_DEFAULTVALUE")]
        public string DefaultValue { get; set; }
    }
}
