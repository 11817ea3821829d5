namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Implicitly numbered from Create (0) to DeAttachFromStage (6). Process events come first,
    /// then stage attach and detach; adding members at the end keeps existing numbers.
    /// </summary>
    public enum WorkflowRouteHandlerCodes
    {
        /// <summary>
        /// Процесс создан
        /// </summary>
        Create,
        /// <summary>
        /// Процесс удален
        /// </summary>
        Delete,
        /// <summary>
        /// Параметры процесса изменены
        /// </summary>
        Change,
        /// <summary>
        /// К процессу присоединен объект
        /// </summary>
        AttachObject,
        /// <summary>
        /// От процесса отсоединен объект
        /// </summary>
        DeAttachObject,
        /// <summary>
        /// К этапу процесса присоединен объект
        /// </summary>
        AttachToStage,
        /// <summary>
        /// От этапа процесса отсоединен объект
        /// </summary>
        DeAttachFromStage
    }
}
