namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums
{
    /// <summary>
    /// No 0, Yes 1, Direct 2, TimeLimit 4 (3 unused). In SeqTypeCode Yes and No are 2 and 3.
    /// </summary>
    public enum StagesTransitionTypes
    {
        /// <summary>
        /// Отрицательный переход
        /// </summary>
        No,
        /// <summary>
        /// Положительный переход
        /// </summary>
        Yes,
        /// <summary>
        /// Прямой переход
        /// </summary>
        Direct,
        /// <summary>
        /// Переход по сроку
        /// </summary>
        TimeLimit = 4
    }
}
