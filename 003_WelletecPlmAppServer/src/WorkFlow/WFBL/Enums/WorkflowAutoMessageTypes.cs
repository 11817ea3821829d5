namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// The automatic message WorkflowNotificationService.SendStageAutoMessage sends about a stage.
    /// </summary>
    public enum WorkflowAutoMessageTypes
    {
        /// <summary>
        /// Новое задание
        /// </summary>
        NewTask,
        /// <summary>
        /// Задание выполнено
        /// </summary>
        Coordinated,
        /// <summary>
        /// Исполнитель приостановил задание
        /// </summary>
        Paused,
        /// <summary>
        /// Исполнитель отказал в выполнении задания
        /// </summary>
        Refused
    }
}
