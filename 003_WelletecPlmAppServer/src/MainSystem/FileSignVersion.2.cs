namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Версия подписи файла
    /// </summary>
    public enum FileSignVersion
    {
        /// <summary>
        /// Members have implicit values 0 and 1, so their order must not change.
        /// </summary>
        Version1,

        Version2
    }
}
