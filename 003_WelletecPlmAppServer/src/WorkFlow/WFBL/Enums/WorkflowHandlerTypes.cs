namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Before 0, After 1; a defaulted value reads as Before.
    /// </summary>
    public enum WorkflowHandlerTypes
    {
        /// <summary>
        /// Обработчик события срабатывает до выполнения обрабатываемого действия
        /// </summary>
        Before,
        /// <summary>
        /// Обработчик события срабатывает после выполнения обрабатываемого действия
        /// </summary>
        After
    }
}
