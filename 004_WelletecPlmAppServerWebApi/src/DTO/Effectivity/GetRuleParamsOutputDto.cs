/*
 * One rule parameter definition with type, name, value type, quick-change flag and default.
 * IsQuickChange is a bool here but an int in the component-parameter row; DefaultValueType pairs
 * with the textual DefaultValue.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetRuleParamsOutputDto
    {
        [Column("_PARAMTYPE")]
        public int ParamType { get; set; }

        [Column("_PARAMNAME")]
        public string ParamName { get; set; }

        [Column("_VALUETYPE")]
        public int ValueType { get; set; }

        [Column("_ISQUICKCHANGE")]
        public bool IsQuickChange { get; set; }

        [Column("_DEFAULTVALUETYPE")]
        public int DefaultValueType { get; set; }

        [Column("_DEFAULTVALUE")]
        public string DefaultValue { get; set; }
    }
}
