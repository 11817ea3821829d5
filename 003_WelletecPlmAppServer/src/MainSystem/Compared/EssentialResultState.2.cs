namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Статусы выполнения сравнения
    /// </summary>
    public enum EssentialResultState
    {
        /// <summary>
        /// Статус не определён или не присвоен
        /// </summary>
        erUndefined = 0,

        /// <summary>
        /// Сравнение выполнено
        /// </summary>
        erCompared = 1,

        /// <summary>
        /// Произошли ошибки в процессе выполнения сравнения
        /// </summary>
        erError = 2,

        /// <summary>
        /// Ошибки в конфигурации сравнения
        /// </summary>
        erConfigCompareError = 3,

        /// <summary>
        /// Ошибки конфигурации эталона
        /// </summary>
        erConfigEtalonError = 4
    }
}
