/*
 * Level of the user tasks to list: stage (1) or subflow (2), with values from RouteItemTypes, so a
 * direct cast keeps the kind.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum GetTaskListForUserTaskTypes
    {
        [Display(Name = "Задача уровня этапа")]
        Stage = RouteItemTypes.Stage,
        
        [Display(Name = "Задача уровня подпроцесса")]
        SubFlow = RouteItemTypes.SubFlow
    }
}
