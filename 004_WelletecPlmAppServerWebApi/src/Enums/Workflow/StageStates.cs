using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// New 0, then 1 unused; Given 2 through RejectedAndRollback 8 match RouteItemStates.
    /// </summary>
    public enum StageStates
    {
        [Display(Name = "Новый")]
        New = 0,

        [Display(Name = "Назначен")]
        Given = 2,
        [Display(Name = "Выполняется")]
        InProgress,
        [Display(Name = "Выполнен")]
        Complete,
        [Display(Name = "Отложен")]
        Suspended, //Не сообщать нарушил ли пользователь согласование документа или нет
        [Display(Name = "Отклонен")]
        Rejected,//дб>=3, Нарушил процедуру согласования
        [Display(Name = "Возвращен")]
        Postponed,//дб>=3, Возвращен с назначением результата

        [Display(Name = "Нарушил и вернул назад")]
        RejectedAndRollback,

        /// <summary>
        /// Explicit 10 leaves 9 free; RouteItemStates uses 9 for CompleteWithNoBranch.
        /// </summary>
        [Display(Name = "Отложен и остановил процесс")]
        SuspendedAndProcessStopped = 10,

        // The name RouteItemsSystem gives a performed multitask's state.
        Performed = Complete,
    }
}
