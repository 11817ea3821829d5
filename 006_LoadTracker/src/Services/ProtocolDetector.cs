namespace LoadTracker.Services;

public static class ProtocolDetector
{
  /// <summary>
  /// Probes http and https on the same host and port at once and returns the scheme of the first
  /// success. If both fail or time out after 30 s, it returns http.
  /// </summary>
  public static string DetectServerHttpProtocol(string host, int port)
  {
    using var handler = new HttpClientHandler();

    string endpoint = $"api/WindowsProto/check?emptycheck=true";
    var httpUri = new UriBuilder { Scheme = Uri.UriSchemeHttp, Host = host, Port = port, Path = endpoint };
    var httpsUri = new UriBuilder { Scheme = Uri.UriSchemeHttps, Host = host, Port = port, Path = endpoint };

    using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };

    var cts = new CancellationTokenSource();

    async Task<(bool, string scheme)> GetRequest(Uri url)
    {
      try
      {
        var response = await client!.GetAsync(url, cts!.Token);
        return (response.IsSuccessStatusCode, url.Scheme);
      }
      catch
      {
        return (false, url.Scheme);
      }
    }

    var httpTask = GetRequest(httpUri.Uri);
    var httpsTask = GetRequest(httpsUri.Uri);

    var tasks = new List<Task<(bool, string scheme)>>() { httpTask, httpsTask };
    while (tasks.Count > 0)
    {
      // Blocks the calling thread until a probe completes.
      var task = Task.WhenAny(tasks).Result;

      if (task.Result.Item1)
      {
        // Cancels the probe that is still pending.
        cts.Cancel();
        return task.Result.Item2;
      }

      tasks.Remove(task);
    }

    return Uri.UriSchemeHttp;
  }
}
