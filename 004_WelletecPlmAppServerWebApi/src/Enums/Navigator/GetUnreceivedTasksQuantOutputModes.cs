/*
 * Selects which unreceived task counts to return: all (0), Supr only (1), or WorkFlow only (2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Navigator
{
    public enum GetUnreceivedTasksQuantOutputModes
    {
        [Display(Name = "Все задачи (парные и бизнес-процесса)")]
        All = 0,

        Supr,

        WorkFlow
    }
}
