/*
 * Asks the application server's status endpoint on localhost for its state and returns the
 * JSON-decoded status; any non-success code throws with the response body as the message.
 */
using Welletec.Plm.Common.AppServer;
using LoadTracker.Options;
using System.Net.Http.Json;

namespace LoadTracker.HttpClients;

public class AppServerHttpClient : IAppServerHttpClient
{
  private readonly HttpClient _httpClient;
  private readonly string _baseUrl;

  public AppServerHttpClient(HttpClient httpClient, ServerOptions serverOptions)
  {
    _httpClient = httpClient;
    // The host is always localhost and only the port comes from options, so this client reaches a
    // server on the same machine.
    _baseUrl = $"http://localhost:{serverOptions.ServicePort}";
  }

  public async Task<LoodsmanAppServerStatus> GetServerStatusAsync(CancellationToken cancellationToken)
  {
    var response = await _httpClient.GetAsync(_baseUrl + "/api/mainsystemconnection/get-server-status", cancellationToken);

    if (response.IsSuccessStatusCode)
      return await response.Content.ReadFromJsonAsync<LoodsmanAppServerStatus>(cancellationToken: cancellationToken);
    else
    {
      var responseContent = await response.Content.ReadAsStringAsync(cancellationToken);
      throw new HttpRequestException(responseContent, null, response.StatusCode);
    }
  }

}
