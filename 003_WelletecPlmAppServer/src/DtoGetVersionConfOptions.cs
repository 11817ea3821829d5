/*
 * Gathers the configuration options of a version along with its final product. ColumnAttribute
 * members are mixed with ColumnNullableAttribute members typed int?, and only those can be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoGetVersionConfOptions
    {
        [ColumnAttribute]
        public bool _IS_DYNAMIC_STRUCTURE { get; set; }

        [ColumnAttribute]
        public bool _HAS_FIXED_VERSIONS { get; set; }

        [ColumnNullableAttribute]
        public int? _RULE_ID { get; set; }

        [ColumnNullableAttribute]
        public int? _FINAL_PRODUCT_ID { get; set; }

        [ColumnNullableAttribute]
        public int? _FINAL_PRODUCT_ACCESS { get; set; }

        /// <summary>
        /// This bool is not nullable, so on its own it cannot show whether a final product is
        /// present; only the int? ids around it can be null.
        /// </summary>
        [ColumnAttribute]
        public bool _FINAL_PRODUCT_IS_DELETED { get; set; }

        [ColumnNullableAttribute]
        public int? _FINAL_PRODUCT_TYPE_ID { get; set; }

        [ColumnNullableAttribute]
        public int? _FINAL_PRODUCT_STATE_ID { get; set; }

        [ColumnAttribute]
        public string _FINAL_PRODUCT_NAME { get; set; }

        [ColumnAttribute]
        public string _FINAL_PRODUCT_VERSION { get; set; }
    }
}
