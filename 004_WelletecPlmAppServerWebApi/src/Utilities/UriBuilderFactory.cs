using Microsoft.Extensions.Configuration;

namespace Welletec.Plm.AppServer.WebApi.Utilities;

/// <summary>
/// Строит адреса внешних сервисов из настроек программы
/// </summary>
public class UriBuilderFactory
{
    /// <summary>
    /// Ключ настройки с адресом сервиса WRPC
    /// </summary>
    public const string WRPC_URL_KEY = "WrpcService:Url";

    private readonly IConfiguration _configuration;

    public UriBuilderFactory(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public UriBuilder CreateForWrpcUriBuilder()
    {
        string url = _configuration[WRPC_URL_KEY];
        if (string.IsNullOrWhiteSpace(url))
            throw new InvalidOperationException($"Не задан адрес сервиса WRPC (настройка {WRPC_URL_KEY})");

        return new UriBuilder(url);
    }
}
