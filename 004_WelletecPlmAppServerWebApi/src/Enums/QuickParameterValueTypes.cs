/*
 * Kinds of quick-parameter value: version states (0, the default) and effectivity attributes (1),
 * whose display name calls them actions.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum QuickParameterValueTypes
    {
        /// <summary>Состояния версий</summary>
        [Display(Name = "Состояние версии объекта")]
        VersionState,

        /// <summary>Действия</summary>
        [Display(Name = "Действие")]
        EffectivityAttribute
    }
}
