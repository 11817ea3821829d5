/*
 * Whether typical routes may be used: not allowed (0, the default) or allowed (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum TypicalRouteUseStates
    {
        [Display(Name = "Не разрешены к использованию")]
        NotAllowForUse = 0,

        [Display(Name = "Разрешены к использованию")]
        AllowForUse = 1
    }
}
