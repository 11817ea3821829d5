namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Уровни доступа
/// </summary>
public enum AccessLevels
{
    /// <summary>
    /// Чтение
    /// </summary>
        Read = 1,
        /// <summary>
        /// Чтение/запись
        /// </summary>
        ReadAndWrite = 2,

        /// <summary>
        /// Полный доступ
        /// </summary>
        FullAccess = 3
}
