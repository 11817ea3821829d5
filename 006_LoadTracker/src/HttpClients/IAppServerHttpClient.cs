using Welletec.Plm.Common.AppServer;

namespace LoadTracker.HttpClients;

public interface IAppServerHttpClient
{
  /// <summary>
  /// Для вызова из локального контура мониторинга (использование на другие сервера мониторинга НЕ ПРЕДУСМОТРЕНО!!!).
  /// </summary>
  public Task<LoodsmanAppServerStatus> GetServerStatusAsync(CancellationToken cancellationToken);
}
