/*
 * Downloads the shared INI file from the service at COD_SERVICE_URL, converts its text from
 * Windows-1251, and binds one INI section into an options object. Each public method makes one
 * attempt, then retries every 15 seconds until a non-empty body arrives. The private fetch helpers
 * log and swallow every error and return null, so failures never reach the caller. Both helpers
 * send the same request, a GET to /file/1 whose JSON body names the INI file, and differ only in
 * log text. The fetched stream goes through ConvertFromWindows1251ToDefault and then into a Load
 * method that disposes it.
 */
using LoadTracker.Options;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Ini;
using System.Net.Http.Json;
using System.Text;

namespace LoadTracker.HttpClients;

public class CodServiceHttpClient : ICodServiceHttpClient
{
  private readonly HttpClient _httpClient;
  private readonly ILogger<CodServiceHttpClient> _logger;


  private const string LoodsmanCommonIni = "LoodsmanCommon.ini";
  private readonly string _baseUrl;

  public CodServiceHttpClient(HttpClient httpClient, ILogger<CodServiceHttpClient> logger, EnvironmentVariablesOptions envVariables)
  {
    _httpClient = httpClient;
    _logger = logger;
    _baseUrl = envVariables.COD_SERVICE_URL;
  }

  public async Task<MonitoringOptions> GetMonitoringOptionsAsync()
  {
    _logger.LogInformation("Загрузка настроек мониторинга из КОД ...");

    MemoryStream? result = await GetMonitoringOptions();

    // Success means non-null and non-empty, so an empty 200 response is handled like a failure and
    // starts the retry loop.
    if (result is { Length: > 0 })
      return LoadMonitoringOptions(ConvertFromWindows1251ToDefault(result));

    using var timer = new PeriodicTimer(TimeSpan.FromSeconds(15));
    // There is no cancellation and no attempt limit; the loop ends only through break, so the
    // caller waits for as long as the service is unreachable.
    while (await timer.WaitForNextTickAsync())
    {
      result = await GetMonitoringOptions();

      if (result is { Length: > 0 })
        break;
    }

    // Reached only after break, so result here is non-empty.
    return LoadMonitoringOptions(ConvertFromWindows1251ToDefault(result));
  }

  private async Task<MemoryStream?> GetMonitoringOptions()
  {
    MemoryStream? result = null;

    try
    {
      // Отправляем запрос
      var requestMessage = new HttpRequestMessage(HttpMethod.Get, _baseUrl + "/file/1")
      {
        Content = JsonContent.Create(new { iniFileName = LoodsmanCommonIni })
      };
      using var response = await _httpClient.SendAsync(requestMessage);

      // Проверяем успешность запроса
      if (response.IsSuccessStatusCode)
      {
        // Получаем и возвращаем содержимое ответа.
        // Если используем напрямую: "await response.Content.ReadAsStreamAsync()", "response" будет закрыт.
        // Если делаем копию: "dest = result.ToArray()" - остаётся открытым.
        using var stream = await response.Content.ReadAsStreamAsync();
        // If the content stream is not a MemoryStream, the cast throws and the catch below turns
        // that into a null result; ToArray copies the bytes so the data outlives the disposed
        // response.
        var dest = ((MemoryStream)stream).ToArray();
        result = new MemoryStream(dest);
      }
      else
      {
        // Обрабатываем ошибку
        var responseContent = await response.Content.ReadAsStringAsync();
        // Thrown only to reach the catch below, so the status code and body are logged the same
        // way as transport errors.
        throw new HttpRequestException(responseContent, null, response.StatusCode);
      }
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, ex.Message);
      _logger.LogInformation("Повторная попытка загрузки настроек мониторинга из КОД ...");
    }

    // Null after any failure; the public method decides whether to retry.
    return result;
  }

  public async Task<ServerOptions> GetServerOptionsAsync()
  {
    _logger.LogInformation("Загрузка настроек сервера приложений из КОД ...");

    MemoryStream? result = await GetServerOptions();

    if (result is { Length: > 0 })
      return LoadServerOptions(ConvertFromWindows1251ToDefault(result));

    using var timer = new PeriodicTimer(TimeSpan.FromSeconds(15));
    while (await timer.WaitForNextTickAsync())
    {
      result = await GetServerOptions();

      if (result is { Length: > 0 })
        break;
    }

    return LoadServerOptions(ConvertFromWindows1251ToDefault(result));
  }

  /// <summary>
  /// Same request and handling as GetMonitoringOptions; only the log message differs.
  /// </summary>
  private async Task<MemoryStream?> GetServerOptions()
  {
    MemoryStream? result = null;

    try
    {
      // Отправляем запрос
      var requestMessage = new HttpRequestMessage(HttpMethod.Get, _baseUrl + "/file/1")
      {
        Content = JsonContent.Create(new { iniFileName = LoodsmanCommonIni })
      };
      using var response = await _httpClient.SendAsync(requestMessage);

      // Проверяем успешность запроса
      if (response.IsSuccessStatusCode)
      {
        // Получаем и возвращаем содержимое ответа.
        // Если используем напрямую: "await response.Content.ReadAsStreamAsync()", "response" будет закрыт.
        // Если делаем копию: "dest = result.ToArray()" - остаётся открытым.
        using var stream = await response.Content.ReadAsStreamAsync();
        var dest = ((MemoryStream)stream).ToArray();
        result = new MemoryStream(dest);
      }
      else
      {
        // Обрабатываем ошибку
        var responseContent = await response.Content.ReadAsStringAsync();
        throw new HttpRequestException(responseContent, null, response.StatusCode);
      }
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, ex.Message);
      _logger.LogInformation("Повторная попытка загрузки настроек сервера приложений из КОД ...");
    }

    return result;
  }

  /// <summary>
  /// Reads the whole stream as Windows-1251 text and re-encodes it with Encoding.Default; disposing
  /// the reader also disposes the input stream.
  /// </summary>
  private static Stream ConvertFromWindows1251ToDefault(Stream stream)
  {
    // Кодировка Windows-1251
    using StreamReader sr = new(stream, Encoding.GetEncoding(1251));
    var memoryStream = new MemoryStream();
    memoryStream.Write(Encoding.Default.GetBytes(sr.ReadToEnd()));
    // Rewinds the stream; without this the INI reader would start at the end and find no keys.
    memoryStream.Position = 0;
    return memoryStream;
  }
  private MonitoringOptions LoadMonitoringOptions(Stream iniStream)
  {
    // The stream is disposed when the method returns, after Build has already read it.
    using var _ = iniStream;
    var config = new ConfigurationBuilder()
            .AddIniStream(iniStream)
            .Build();

    // Keys in the [Balancing service] section are bound by property name; a missing section or key
    // leaves its default value.
    var balancingService = config.GetSection("Balancing service");

    var monitoringOptions = new MonitoringOptions();

    balancingService.Bind(monitoringOptions);

    _logger.LogInformation("Загрузка настроек мониторинга из КОД успешно завершена.");

    return monitoringOptions;
  }

  private ServerOptions LoadServerOptions(Stream iniStream)
  {
    using var _ = iniStream;
    var config = new ConfigurationBuilder()
            .AddIniStream(iniStream)
            .Build();

    // The same binding as for monitoring options, applied to the [ServerOptions] section.
    var serverOptionsSection = config.GetSection("ServerOptions");

    var options = new ServerOptions();

    serverOptionsSection.Bind(options);

    _logger.LogInformation("Загрузка настроек сервера приложений из КОД успешно завершена.");

    return options;
  }
}
