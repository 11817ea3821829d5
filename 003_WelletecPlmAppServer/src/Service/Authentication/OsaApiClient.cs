/*
 * Calls the OSA authentication server over HTTP to exchange a user's access token for a long-term
 * token and to refresh it, and builds an RSA key from a public key held in a static field. The
 * constructor resolves the server URL once into a base address. Each token call creates and
 * disposes its own HttpClient, and a non-success status becomes a failed Result carrying the
 * response message. CreateSecurityKey throws unless CanCreateSecurityKey succeeds.
 */
using Welletec.Plm.AppServer.Configuration;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.Net.Http.Headers;
using System.Security.Cryptography;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// Сервис REST-запросов в центральный сервер аутентификации OSA.
/// </summary>
public partial class OsaApiClient {

  /// <summary>
  /// Shared across instances; it stays null until assigned, and while null CreateSecurityKey
  /// throws.
  /// </summary>
  private static string _publicKey;

  private const string PUBLIC_KEY_ENDPOINT = "api/auth/get-public-key";
  private const string PRODUCT_KIT_SNAPSHOT_ENDPOINT = "api/products-kits/get-snapshot";
  private const string SERVICE_TOKEN_ENDPOINT = "api/auth/exchange";
  private const string REFRESH_TOKEN_ENDPOINT = "api/auth/refresh";

  private const string SERVICE_TOKEN_HEADER = "x-cas-product-server";

  private readonly ServerDescriptionOptions _serverDescriptionOptions;

  private readonly ILogger<OsaApiClient> _logger;

  private readonly Result<string> _ssoServiceUrl;

  private readonly Uri _ssoBaseAddress;

  public OsaApiClient(SSOServiceConnectionConfiguration ssoServiceConnectionConfiguration,
                      ServerDescriptionOptions serverDescriptionOptions,
                      ILogger<OsaApiClient> logger) {

    _serverDescriptionOptions = serverDescriptionOptions;
    _logger = logger;
    _ssoServiceUrl = GetSSOServiceUrl(ssoServiceConnectionConfiguration);

    // On an unusable URL the error is logged and construction still completes, with
    // _ssoBaseAddress left null.
    if (_ssoServiceUrl.IsFailure) {
      _logger.LogError(OsaSettingsError);
      return;
    }

    _ssoBaseAddress = new(_ssoServiceUrl.Value);

  }

  public Result CanCreateSecurityKey() {
      if (_publicKey == null)
        return Result.Failure("Публичный ключ в системе синхронизации с ОСА не инициализирован");
      return Result.Success();
  }

  /// <summary>
  /// Настраиваем ключ шифрования RSA
  /// </summary>
  /// <exception cref="InvalidOperationException"></exception>
  public RsaSecurityKey CreateSecurityKey() {
    var canCreateSecurityKeyResult = CanCreateSecurityKey();
    
    if (canCreateSecurityKeyResult.IsFailure)
      throw new InvalidOperationException(canCreateSecurityKeyResult.Error);

    var rsa = RSA.Create();
    rsa.ImportFromPem(_publicKey);
    return new RsaSecurityKey(rsa);
  }

  /// <summary>
  /// Получить долгосрочный токен
  /// </summary>
  /// <param name="accessToken">Текущий токен доступа пользователя</param>
  /// <returns></returns>
  internal async Task<Result<LongTermTokenInfo>> GetLongTermToken(string accessToken) {

    // The caller's bearer token authorizes the exchange, and the POST body is empty.
    using var client = CreateHttpHandler(accessToken);
    var content = new ByteArrayContent([]);

    var request = client.PostAsync(SERVICE_TOKEN_ENDPOINT, content);

    var response = await request;

    if (!response.IsSuccessStatusCode)
      return Result.Failure<LongTermTokenInfo>(await response.GetMessage());

    // A successful response is deserialized and implicitly wrapped as a successful Result.
    return (await response.Content.ReadFromJsonAsync<LongTermTokenInfo>())!;
  }

  /// <summary>
  /// Обновить долгосрочный токен
  /// </summary>
  /// <param name="longTermTokenInfo">Информация о долгосрочном токене</param>
  /// <returns></returns>
  internal async Task<Result<LongTermTokenInfo>> RefreshLongTermToken(LongTermTokenInfo longTermTokenInfo) {

    // No Authorization header is set here; both tokens travel in the JSON body under the same
    // snake_case names that LongTermTokenInfo reads back.
    using var client = CreateHttpHandler();
    var message = new HttpRequestMessage {
      Method = HttpMethod.Post,
      RequestUri = new Uri(REFRESH_TOKEN_ENDPOINT, UriKind.Relative),
      Content = JsonContent.Create(new {
        access_token = longTermTokenInfo.AccessToken,
        refresh_token = longTermTokenInfo.RefreshToken,
      })
    };

    var request = client.SendAsync(message);
    var response = await request;

    if (!response.IsSuccessStatusCode)
      return Result.Failure<LongTermTokenInfo>(await response.GetMessage());

    return (await response.Content.ReadFromJsonAsync<LongTermTokenInfo>())!;

  }

  private static Result<string> GetSSOServiceUrl(
      SSOServiceConnectionConfiguration ssoServiceConnectionConfiguration) {

    string ssoServiceUrl;

    try {
      ssoServiceUrl = ssoServiceConnectionConfiguration
        .GetSSOServiceUrl();
    } catch (InvalidOperationException e) {
      // Only InvalidOperationException becomes a failed Result; any other exception from the
      // configuration propagates out of the constructor.
      return Result.Failure<string>(e.Message);
    }

    return ssoServiceUrl;
  }

  private HttpClient CreateHttpHandler() {
    // Each call builds a fresh handler that bypasses any system proxy; the caller disposes the
    // client, which also disposes this handler.
    var handler = new HttpClientHandler {
      UseProxy = false,
      ClientCertificateOptions = ClientCertificateOption.Manual,
    };

    var client = new HttpClient(handler) {
      BaseAddress = _ssoBaseAddress
    };
    return client;
  }

  private HttpClient CreateHttpHandler(string accessToken) {
    var client = CreateHttpHandler();
    client.DefaultRequestHeaders.Authorization =
          new AuthenticationHeaderValue("Bearer", accessToken);
    return client;
  }
  
}
