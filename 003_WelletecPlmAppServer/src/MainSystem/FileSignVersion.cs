namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Версия формата подписи файла
    /// </summary>
    public enum FileSignVersion
    {
        /// <summary>
        /// Устаревший формат подписи
        /// </summary>
        Version1,
        /// <summary>
        /// Актуальный формат подписи
        /// </summary>
        Version2
    }
}
