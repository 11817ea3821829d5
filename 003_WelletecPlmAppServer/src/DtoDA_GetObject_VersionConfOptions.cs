/*
 * Row holder for version configuration options, holding a dynamic-structure flag, a rule string
 * and the final product type and product.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetObject_VersionConfOptions
    {
        [Column]
        public bool _IS_DYNAMIC_STRUCTURE { get; set; }

        [Column]
        public string _RULE { get; set; }

        [Column]
        public string _FINAL_PRODUCT_TYPE { get; set; }

        [Column]
        public string _FINAL_PRODUCT { get; set; }
    }
}
