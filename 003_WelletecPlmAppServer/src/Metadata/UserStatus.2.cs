namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Статус доступности пользователя системы
    /// </summary>
    public enum UserStatus
    {
        /// <summary>
        /// Доступен
        /// </summary>
        Available = 0,

        /// <summary>
        /// Недоступен
        /// </summary>
        Unavailable = 1,

        /// <summary>
        /// Отключен
        /// </summary>
        Dismissed = 2
    }
}
