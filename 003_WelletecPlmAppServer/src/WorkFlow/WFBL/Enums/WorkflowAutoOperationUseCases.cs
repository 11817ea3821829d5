namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// RouteElement 0, RouteEvent 1, StageEvent 2; a defaulted value reads as RouteElement.
    /// </summary>
    public enum WorkflowAutoOperationUseCases
    {
        /// <summary>
        /// На переходе
        /// </summary>
        RouteElement,
        /// <summary>
        /// На событии по процессу
        /// </summary>
        RouteEvent,
        /// <summary>
        /// На событии по этапу процесса
        /// </summary>
        StageEvent
    }
}
