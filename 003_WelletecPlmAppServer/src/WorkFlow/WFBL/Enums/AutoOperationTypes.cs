namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Condition is 0 and so the default value; AutoOperation is 1.
    /// </summary>
    public enum AutoOperationTypes
    {
        /// <summary>
        /// Условие
        /// </summary>
        Condition,
        /// <summary>
        /// Автоматическая операция
        /// </summary>
        AutoOperation
    }
}
