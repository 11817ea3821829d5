using System;

namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Опции ограничений Kestrel из конфигурации (секция <c>KestrelLimits</c>).
/// </summary>
public class KestrelLimitsOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "KestrelLimits";

    /// <summary>
    /// Максимальный размер строки запроса (в байтах).
    /// </summary>
    public int MaxRequestLineSize { get; set; } = 1024 * 1024;

    /// <summary>
    /// Максимальный суммарный размер заголовков запроса (в байтах).
    /// </summary>
    public int MaxRequestHeadersTotalSize { get; set; } = 1024 * 1024;

    /// <summary>
    /// Максимальное количество заголовков в запросе.
    /// </summary>
    public int MaxRequestHeaderCount { get; set; } = 200;

    /// <summary>
    /// Максимальное количество одновременных подключений. Null — без ограничений.
    /// </summary>
    public int? MaxConcurrentConnections { get; set; }

    /// <summary>
    /// Максимальный размер тела запроса (в байтах). Null — без ограничений.
    /// </summary>
    public long? MaxRequestBodySize { get; set; } = 30 * 1024 * 1024;

    /// <summary>
    /// Таймаут получения заголовков запроса.
    /// </summary>
    public TimeSpan? RequestHeadersTimeout { get; set; } = TimeSpan.FromSeconds(30);
}
