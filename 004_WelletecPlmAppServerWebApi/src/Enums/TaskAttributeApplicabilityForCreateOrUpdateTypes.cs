/*
 * Offers the same choices as TaskAttributeApplicability minus None, for create and update
 * requests. Each member copies its value from there, so a cast between the two keeps the meaning,
 * e.g. WorkflowTask stays 4; 0 has no member here, so a default value is undefined.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TaskAttributeApplicabilityForCreateOrUpdateTypes
    {
        [Display(Name = "Задача")]
        Task = TaskAttributeApplicability.Task,

        [Display(Name = "План")]
        Plan = TaskAttributeApplicability.Plan,

        [Display(Name = "Задача и план")]
        TaskAndPlan = TaskAttributeApplicability.TaskAndPlan,

        [Display(Name = "Задача бизнес-процесса")]
        WorkflowTask = TaskAttributeApplicability.WorkflowTask,

        [Display(Name = "Задача и задача бизнес-процесса")]
        TaskAndWorkflowTask = TaskAttributeApplicability.TaskAndWorkflowTask,

        [Display(Name = "План и задача бизнес-процесса")]
        PlanAndWorkflowTask = TaskAttributeApplicability.PlanAndWorkflowTask,

        [Display(Name = "Все типы")]
        All = TaskAttributeApplicability.All
    }
}
