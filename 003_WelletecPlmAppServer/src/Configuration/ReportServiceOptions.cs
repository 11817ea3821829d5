namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Подключение к сервису отчётов и его хабу обработки событий (секция <c>ReportService</c>).
/// </summary>
public sealed class ReportServiceOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "ReportService";

    /// <summary>
    /// Схема и хост, например http://127.0.0.1; пусто — сервис не подключается.
    /// </summary>
    public string? Host { get; set; }

    /// <summary>
    /// Порт.
    /// </summary>
    public int Port { get; set; } = 8077;
}
