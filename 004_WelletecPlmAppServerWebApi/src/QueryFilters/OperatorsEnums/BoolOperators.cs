/*
 * Boolean filter comparisons: equals (0, the default) or not equals (1), displayed as symbols.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    public enum BoolOperators
    {
        [Display(Name = "=")]
        Equals,

        [Display(Name = "≠")]
        NotEquals
    }
}
