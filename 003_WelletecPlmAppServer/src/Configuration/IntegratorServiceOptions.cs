using System;

namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Конфигурация подключения к IntegratorService.
/// </summary>
public sealed class IntegratorServiceOptions
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "IntegratorService";

    /// <summary>
    /// Схема.
    /// </summary>
    public string? Scheme { get; set; } = Uri.UriSchemeHttp;

    /// <summary>
    /// Хост.
    /// </summary>
    public string? Host { get; set; } = "localhost";

    /// <summary>
    /// Порт.
    /// </summary>
    public int Port { get; set; } = 9096;

    /// <summary>
    /// Строковое представление базового URL до IntegratorService.
    /// </summary>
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
}
