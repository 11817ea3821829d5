/*
 * How a user takes part in workflows: as owner (1), holding every role with the right to assign
 * work, or as executor (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum WorkflowUserEngagementTypes
    {
        [Display(Name = "Содержащие пользователя в своем составе все роли с правом назначения работ")]
        Owner = 1,

        [Display(Name = "Содержащие хотя бы одну позицию, в составе которой есть пользователь")]
        Executor
    }
}
