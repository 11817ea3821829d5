/*
 * Resolves the Global Script Service base URL in priority order: the bound options first, then the
 * shared Loodsman configuration, then a built-in localhost default. Each source wins only if it
 * yields a non-empty string. The request timeout always comes from the options alone.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using AppServer.Configuration;
using Microsoft.Extensions.Options;

namespace Welletec.Plm.AppServer.Configuration;

/// <summary>
/// Конфигурация подключения к сервису глобальных скриптов.
/// </summary>
/// <param name="loodsmanCommonConfiguration">Общие настройки Loodsman.</param>
/// <param name="globalScriptServiceOptions">Настройки Global Script Service.</param>
public sealed class GlobalScriptServiceConnectionConfiguration(
    LoodsmanCommonConfiguration loodsmanCommonConfiguration,
    GlobalScriptServiceOptions globalScriptServiceOptions
) : IGlobalScriptServiceConnectionConfiguration
{
    /// <summary>
    /// The Loodsman configuration is required here because it is the second fallback for the URL.
    /// </summary>
    private readonly LoodsmanCommonConfiguration _loodsmanCommonConfiguration = loodsmanCommonConfiguration
                                                                                ?? throw new ArgumentNullException(
                                                                                    nameof(
                                                                                        loodsmanCommonConfiguration));

    private readonly GlobalScriptServiceOptions _globalScriptServiceOptions = globalScriptServiceOptions;

    /// <inheritdoc />
    public string? GetGlobalScriptServiceUrl()
    {
        // The options' ToString builds the URL from scheme, host and port with UriBuilder and
        // trims the trailing slash.
        string? urlFromOptions = _globalScriptServiceOptions.ToString();
        if (!string.IsNullOrEmpty(urlFromOptions))
        {
            return urlFromOptions;
        }

        // Consulted only when the options produced null or an empty string.
        string? urlFromLoodsmanCommonConfiguration = _loodsmanCommonConfiguration.GetGlobalScriptServiceUrl();
        if (!string.IsNullOrEmpty(urlFromLoodsmanCommonConfiguration))
        {
            return urlFromLoodsmanCommonConfiguration;
        }

        GlobalScriptServiceOptions defaultGlobalScriptServiceOptions = new()
        {
            Scheme = Uri.UriSchemeHttp,
            Host = "localhost",
            Port = 8022
        };
        return defaultGlobalScriptServiceOptions.ToString();
    }

    /// <inheritdoc />
    public TimeSpan GetRequestTimeout() => TimeSpan.FromSeconds(_globalScriptServiceOptions.RequestTimeoutSeconds);
}
