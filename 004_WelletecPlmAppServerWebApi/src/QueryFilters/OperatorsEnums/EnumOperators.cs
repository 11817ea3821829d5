using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.QueryFilters.OperatorsEnums
{
    /// <summary>
    /// Operations, which can used for enum query filters
    /// </summary>
    public enum EnumOperators
    {
        /// <summary>
        /// Equals is 0, the default operator; NotEquals is 1.
        /// </summary>
        [Display(Name = "=")]
        Equals,

        [Display(Name = "≠")]
        NotEquals
    }
}
