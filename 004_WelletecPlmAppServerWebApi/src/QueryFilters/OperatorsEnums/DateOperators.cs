/*
 * Date comparisons for filters, 0 to 5: equal, not equal, before, after, then the inclusive forms.
 * NumericOperators orders them differently, so numbers don't map across.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    public enum DateOperators
    {
        [Display(Name = "=")]
        Equals,

        [Display(Name = "≠")]
        NotEquals,

        [Display(Name = "<")]
        Before,

        [Display(Name = ">")]
        After,

        [Display(Name = "≤")]
        BeforeOrEquals,

        [Display(Name = "≥")]
        AfterOrEquals
    }
}
