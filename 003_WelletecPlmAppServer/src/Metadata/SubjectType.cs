namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Типы субъекта (пользователей, ролей, оргструктуры)
    /// </summary>
    public enum SubjectType
    {
        /// <summary>
        /// Пользователь
        /// </summary>
        User = 0,

        /// <summary>
        /// Позиция
        /// </summary>
        Position = 1,

        /// <summary>
        /// Подразделение
        /// </summary>
        Department = 2,

        /// <summary>
        /// Роль / Группа
        /// </summary>
        Role = 3
    }
}
