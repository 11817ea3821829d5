namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Коды решений, принятых участником задания
    /// </summary>
    public enum WorkerDecision
    {
        /// <summary>
        /// Без решения - может быть только, как решение пользователя, не входящего в состав участников задания.
        /// </summary>
        None,

        /// <summary>
        /// Согласовано
        /// </summary>
        Completed,

        /// <summary>
        /// Отказ (требуется доработка)
        /// </summary>
        Rejected
    }
}
