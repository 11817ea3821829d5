namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Настройки сервера приложений (секция <c>ServerOptions</c>).
/// </summary>
public sealed class ServerOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "ServerOptions";

    /// <summary>
    /// Наибольший размер пула соединений с БД.
    /// </summary>
    public int MaxPoolSize { get; set; }

    /// <summary>
    /// Писать подробный журнал.
    /// </summary>
    public bool WriteDetailLog { get; set; }
}
