namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Представляет типы отношений между субъектами доступа.
    /// </summary>
    public enum SubjectsRelationType
    {
        /// <summary>
        /// Пользователь относится к ролям.
        /// </summary>
        UserToRole,

        /// <summary>
        /// Пользователь относится к должностям.
        /// </summary>
        UserToPosition,
        
        /// <summary>
        /// Должность относится к ролям.
        /// </summary>
        PositionToRole
    }
}
