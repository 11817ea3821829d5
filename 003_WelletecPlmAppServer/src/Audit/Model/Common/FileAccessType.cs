namespace Welletec.Plm.AppServer.Audit.Model.Common
{
    /// <summary>
    /// Представляет типы доступа у файлу (Плавный переход к IFileManager).
    /// </summary>
    public enum FileAccessType
    {
        /// <summary>
        /// Загрузка.
        /// </summary>
        Load = 0,

        /// <summary>
        /// Сохранение.
        /// </summary>
        Save = 1,

        /// <summary>
        /// Удаление.
        /// </summary>
        Delete = 2
    }
}
