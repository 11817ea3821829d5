namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Состояния доступности пользователя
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
        /// Уволен
        /// </summary>
        Dismissed = 2
    }
}
