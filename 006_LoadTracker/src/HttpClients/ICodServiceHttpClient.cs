using LoadTracker.Options;

namespace LoadTracker.HttpClients;

public interface ICodServiceHttpClient
{
  /// <summary>
  /// Для вызова из локального контура мониторинга.
  /// </summary>
  public Task<MonitoringOptions> GetMonitoringOptionsAsync();

  /// <summary>
  /// Для вызова из локального контура мониторинга.
  /// </summary>
  public Task<ServerOptions> GetServerOptionsAsync();
}
