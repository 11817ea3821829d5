namespace Welletec.Plm.AppServer.MainSystem
{
    /// <summary>
    /// Тип цифровой подписи.
    /// </summary>
    public enum SignType
    {
        /// <summary>
        /// Усиленная цифровая подпись.
        /// </summary>
        Strong,
        /// <summary>
        /// Неусиленная цифровая подпись.
        /// </summary>
        Simple
    }
}
