/*
 * Says which task kinds a task attribute applies to. The values follow bits, Task 1, Plan 2 and
 * WorkflowTask 4, and each combined member is their sum, e.g. TaskAndWorkflowTask 5 = 1 + 4 and
 * All 7 = 1 + 2 + 4.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TaskAttributeApplicability
    {
        [Display(Name = "Не используется")]
        None = 0,

        [Display(Name = "Задача")]
        Task = 1,

        [Display(Name = "План")]
        Plan = 2,

        [Display(Name = "Задача и план")]
        TaskAndPlan = 3,

        [Display(Name = "Задача бизнес-процесса")]
        WorkflowTask = 4,

        [Display(Name = "Задача и задача бизнес-процесса")]
        TaskAndWorkflowTask = 5,

        [Display(Name = "План и задача бизнес-процесса")]
        PlanAndWorkflowTask = 6,

        [Display(Name = "Все типы")]
        All = 7
    }
}
