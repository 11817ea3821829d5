namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Available 0, NotAvailable 1, Fired 2; a defaulted value reads as Available.
    /// </summary>
    public enum WorkflowUserStatuses
    {
        /// <summary>
        /// Доступен
        /// </summary>
        Available,
        /// <summary>
        /// Не доступен
        /// </summary>
        NotAvailable,
        /// <summary>
        /// Уволен
        /// </summary>
        Fired
    }
}
