/*
 * Which typical route groups to return: all (0, the default), all allowed ones, or those allowed
 * for the current user.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum GetTypicalRouteGroupModes
    {
        [Display(Name = "Все группы")]
        All,

        [Display(Name = "Все доступные")]
        AllAllowed,

        [Display(Name = "Доступные для текущего пользователя")]
        AllowedForCurrentUser
    }
}
