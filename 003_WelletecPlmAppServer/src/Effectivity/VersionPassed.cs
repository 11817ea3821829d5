namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Версия пройдена или не пройдена правилом
    /// </summary>
    public enum VersionPassed
    {
        /// <summary>
        /// Не пройдена
        /// </summary>
        NotPassed,

        /// <summary>
        /// Пройдена
        /// </summary>
        Passed
    }
}
