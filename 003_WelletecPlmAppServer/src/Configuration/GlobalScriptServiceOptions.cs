using System;

namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Конфигурация GlobalScriptService.
/// </summary>
public sealed class GlobalScriptServiceOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "GlobalScriptService";

    /// <summary>
    /// Схема.
    /// </summary>
    public string? Scheme { get; set; }
    
    /// <summary>
    /// Хост.
    /// </summary>
    public string? Host { get; set; }
    
    /// <summary>
    /// Порт.
    /// </summary>
    public int Port { get; set; }

    /// <inheritdoc />
    public override string ToString()
    {
        UriBuilder urlToIntegratorService = new()
        {
            Scheme = Scheme,
            Host = Host,
            Port = Port,
        };
        return urlToIntegratorService.ToString().TrimEnd('/');
    }

    /// <summary>
    /// Таймаут ожидания ответа от GlobalScriptService при обработке запроса (в секундах).
    /// </summary>
    public int RequestTimeoutSeconds { get; set; } = 30;
}
