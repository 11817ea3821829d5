using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    /// <summary>
    /// InComplete is 0, the default; Complete is 1 and All is 2, as in
    /// WorkflowTaskStateOfActivityMode.
    /// </summary>
    public enum GetTaskListForActorModeTypes
    {
        InComplete = 0,
        Complete,

        /// <summary>
        /// Актуально для функциональности задач по статусу только.
        /// Для мультитаски показывает только открытую мультитаску (из активных), для обычных типов задач показывает все задачи - активные и задачи обработчиков с решением
        /// </summary>
        [Display(Name = "Все(для мультитаски - только активная)")]
        All
    }
}
