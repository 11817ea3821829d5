namespace Welletec.Plm.AppServer.WorkFlow
{
    enum SeqTypeCode
    {
        /// <summary>
        /// Unknown is -1, so default(SeqTypeCode) is Simple (0), not Unknown.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// переход по правилам последовательности
        /// </summary>
        Simple = 0,
        /// <summary>
        /// обратный переход
        /// </summary>
        Return = 1,
        /// <summary>
        /// положительный переход
        /// </summary>
        Yes = 2,
        /// <summary>
        /// отрицательный переход
        /// </summary>
        No = 3,
        /// <summary>
        /// переход по истечении элемента в заданный срок
        /// </summary>
        TimeLimit = 4
    }
}
