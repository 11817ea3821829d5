namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// Yes 0, No 1, Error 2; a defaulted value reads as Yes.
    /// </summary>
    public enum AutoOperationResultTypes
    {
        /// <summary>
        /// Условие истинно
        /// </summary>
        Yes,
        /// <summary>
        /// Условие ложно
        /// </summary>
        No,
        /// <summary>
        /// Ошибка при выполнении автоматической операции
        /// </summary>
        Error
    }
}
