/*
 * Lock state of a route: free (0, the default), locked by the current user (1), or locked by
 * another user (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteLockedVariants
    {
        [Display(Name = "Свободен")]
        RouteIsFree = 0,
        [Display(Name = "Заблокирован текущим пользователем")]
        LockedFromCurrentUser,
        [Display(Name = "Заблокирован другим пользователем")]
        LockedFromOtherUser,
    }
}
