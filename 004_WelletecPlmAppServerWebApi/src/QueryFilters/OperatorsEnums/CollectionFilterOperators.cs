/*
 * Quantifier for collection filters: a match needs any element (0) or every element (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    public enum CollectionFilterOperators
    {
        [Display(Name = "Любой элемент")]
        Any,
        [Display(Name = "Каждый элемент")]
        All
    }
}
