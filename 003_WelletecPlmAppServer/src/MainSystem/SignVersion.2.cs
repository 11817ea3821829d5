namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Версия подписи
    /// </summary>
    public enum SignVersion
    {
        /// <summary>
        /// Подпись без усвоения
        /// </summary>
        Version1,

        /// <summary>
        /// Подпись с усвоением
        /// </summary>
        Version2,

        /// <summary>
        /// Подпись с усвоением на ГОСТ 34.10-2018
        /// </summary>
        Version3
    }
}
