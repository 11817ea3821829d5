namespace Welletec.Plm.AppServer.Metadata
{
    /// <summary>
    /// Тип субъекта
    /// </summary>
    public enum SubjectType
    {
        /// <summary>
        /// Пользователь системы
        /// </summary>
        User = 0,

        /// <summary>
        /// Должность
        /// </summary>
        Position = 1,

        /// <summary>
        /// Подразделение
        /// </summary>
        Department = 2,

        /// <summary>
        /// Группа
        /// </summary>
        Role = 3,
    }
}
