/*
 * Stage kinds with values taken from RouteItemTypes; MultiCard shares MultiTask's code 7, so the
 * two names compare equal.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum StageTypes
    {
        Stage = RouteItemTypes.Stage,

        [Display(Name = "Подпроцесс")]
        SubFlow = RouteItemTypes.SubFlow,

        [Display(Name = "Мультизадача")]
        MultiTask = RouteItemTypes.MultiTask,

        MultiCard = RouteItemTypes.MultiTask
    }
}
