/*
 * Object kinds a user replacement right covers. Codes 0 to 3 run in order, Checkout being a paired
 * task, then RouteMultitask jumps to 7, so 4 to 6 have no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum UserReplacementRightObjectTypes
    {
        [Display(Name = "Парная задача")]
        Checkout,

        SuprTask,

        [Display(Name = "Задача модуля бизнес-процессов")]
        RouteTask,

        [Display(Name = "Маршрут")]
        Route,

        [Display(Name = "Мультизадача маршрута")]
        RouteMultitask = 7
    }
}
