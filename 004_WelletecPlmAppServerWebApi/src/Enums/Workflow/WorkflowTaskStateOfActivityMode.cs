/*
 * Which tasks of a user's activity to show: ongoing tasks (0), the user's decisions on tasks (1),
 * or all (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum WorkflowTaskStateOfActivityMode
    {
        [Display(Name = "Задачи в ходе активности пользователя")]
        Incomplete = 0,

        [Display(Name = "Решения пользователя по задачам")]
        Complete,

        [Display(Name = "Все")]
        All
    }
}
