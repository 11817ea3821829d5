using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// 1 is unused; Given 2 through RejectedAndRollback 8 and SuspendedAndProcessStopped 10 match
    /// StageStates, with CompleteWithNoBranch at 9.
    /// </summary>
    public enum RouteItemStates
    {
        None = 0,

        [Display(Name = "Назначено")]
        Given = 2,

        [Display(Name = "Выполняется")]
        InProgress,

        [Display(Name = "Выполнено")]
        Complete,

        [Display(Name = "Приостановлено")]
        Suspended,

        [Display(Name = "Отклонено")]
        Rejected,

        [Display(Name = "Отложено")]
        Postponed,

        [Display(Name = "Отклонено с беком")]
        RejectedAndRollback,

        CompleteWithNoBranch,

        SuspendedAndProcessStopped
    }
}
