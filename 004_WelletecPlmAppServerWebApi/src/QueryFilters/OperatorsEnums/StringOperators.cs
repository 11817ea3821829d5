/*
 * String comparisons for filters: equals (0), not equals, contains, starts with, ends with; the
 * first two share codes 0 and 1 with BoolOperators.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    public enum StringOperators
    {
        [Display(Name = "=")]
        Equals,

        [Display(Name = "≠")]
        NotEquals,

        [Display(Name = "Содержит")]
        Contains,

        [Display(Name = "Начинается с")]
        StartsWith,

        [Display(Name = "Заканчивается на")]
        EndsWith
    }
}
