/*
 * Rights on a typical route or group, in rising order: none (0, the default), use (1), and use
 * with editing (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum TypicalRouteRights
    {
        [Display(Name = "Нет прав")]
        None = 0,

        [Display(Name = "Использование типового маршрута и группы")]
        Use,

        [Display(Name = "Использование с правом на редактирование отдельного типового маршрута и группы")]
        UseAndEdit,
    }
}
