/*
 * Route element kinds. Codes match RouteItemTypes for stage 1, subflow 2 and 4 to 7, but Container
 * is 8, where RouteItemTypes has SimpleTask, so a cast turns one into the other; 0 and 3 have no
 * member.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum RouteElementTypes
    {
        [Display(Name = "Этап")]
        Stage = RouteItemTypes.Stage,

        [Display(Name = "Подпроцесс")]
        SubFlow = RouteItemTypes.SubFlow,

        [Display(Name = "Ветвление")]
        AutoOperationCondition = 4,

        [Display(Name = "Автооперация")]
        AutoOperation = 5,

        [Display(Name = "Ожидание")]
        AutoOperationWait = 6,

        [Display(Name = "Мультизадача")]
        Multitask = 7,

        [Display(Name = "Контейнер")]
        Container = 8
    }
}
