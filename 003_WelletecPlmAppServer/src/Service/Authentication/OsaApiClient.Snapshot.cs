using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Service.ProductKits;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary> The SSO service's public key and product-kit snapshot. </summary>
public partial class OsaApiClient {

  private string OsaSettingsError => $"Настройки подключения к ОСА заданы неверно: {_ssoServiceUrl.Error}";

  /// <summary>
  /// Reads the PEM public key the SSO service signs its tokens with (api/auth/get-public-key); until it is
  /// read no token can be checked and the caches stay idle.
  /// </summary>
  public async Task<Result> LoadPublicKeyAsync() {
    if (_ssoServiceUrl.IsFailure)
      return Result.Failure(OsaSettingsError);

    using var client = CreateHttpHandler();
    var response = await client.GetAsync(PUBLIC_KEY_ENDPOINT);
    if (!response.IsSuccessStatusCode)
      return Result.Failure(await response.GetMessage());

    _publicKey = await response.Content.ReadAsStringAsync();
    return Result.Success();
  }

  /// <summary>
  /// The product kits that name this server, asked with its identifier in the x-cas-product-server header.
  /// </summary>
  internal Result<ProductKitsSnapshot> GetSnapshot() {
    if (_ssoServiceUrl.IsFailure)
      return Result.Failure<ProductKitsSnapshot>(OsaSettingsError);

    using var client = CreateHttpHandler();
    client.DefaultRequestHeaders.Add(SERVICE_TOKEN_HEADER, _serverDescriptionOptions.Identifier.ToString("D"));
    var response = client.GetAsync(PRODUCT_KIT_SNAPSHOT_ENDPOINT).GetAwaiter().GetResult();
    if (!response.IsSuccessStatusCode)
      return Result.Failure<ProductKitsSnapshot>(response.GetMessage().GetAwaiter().GetResult());

    return response.Content.ReadFromJsonAsync<ProductKitsSnapshot>().GetAwaiter().GetResult()!;
  }
}

internal static class HttpResponseMessageExtensions {

  /// <summary> The status and the text the service answered with, for an error message. </summary>
  public static async Task<string> GetMessage(this HttpResponseMessage response) {
    var text = await response.Content.ReadAsStringAsync();
    return $"{(int)response.StatusCode} {response.ReasonPhrase}: {text}".TrimEnd(' ', ':');
  }
}
