using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    /// <summary>
    /// Order is Equal, NotEqual, then the less-than pair, then the greater-than pair (0 to 5).
    /// DateOperators orders its comparisons differently, so values do not cast between the two.
    /// </summary>
    public enum NumericOperators
    {
        /// <summary>
        /// Whether this integer equal to some other integer
        /// </summary>
        [Display(Name = "=")]
        Equal,

        /// <summary>
        /// Whether this integer not equal to some other integer
        /// </summary>
        [Display(Name = "≠")]
        NotEqual,

        /// <summary>
        /// Whether this integer less than to some other integer
        /// </summary>
        [Display(Name = "<")]
        LessThan,

        /// <summary>
        /// Whether this integer less than or equal to some other integer
        /// </summary>
        [Display(Name = "≤")]
        LessThanOrEqual,

        /// <summary>
        /// Whether this integer greater than to some other integer
        /// </summary>
        [Display(Name = ">")]
        GreaterThan,

        /// <summary>
        /// Whether this integer greater than or equal to some other integer
        /// </summary>
        [Display(Name = "≥")]
        GreaterThanOrEqual
    }
}
