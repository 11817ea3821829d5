using Welletec.Plm.Common.AppServer;
using LoadTracker.HttpClients;
using LoadTracker.Models;
using LoadTracker.Options;

namespace LoadTracker.Services;

/// <summary>
/// A background loop caches the latest server status. Each GetMonitoringData call adds fresh host
/// readings to it.
/// </summary>
public class MonitoringService : IMonitoringService, IDisposable
{
  private readonly MonitoringOptions _monitoringOptions;
  private readonly IAppServerHttpClient _appServerHttpClient;
  private readonly ISystemInfoService _systemInfoService;

  private readonly ILogger<MonitoringService> _logger;

  private readonly CancellationTokenSource _cts = new();

  private readonly object _appServerStatusLock = new();
  private volatile LoodsmanAppServerStatus? _appServerStatus = null;

  public MonitoringService(
    MonitoringOptions monitoringOptions,
    IAppServerHttpClient appServerHttpClient,
    ISystemInfoService systemInfoService,
    ILogger<MonitoringService> logger)
  {
    this._monitoringOptions = monitoringOptions;
    this._appServerHttpClient = appServerHttpClient;
    this._systemInfoService = systemInfoService;
    this._logger = logger;
  }

  public void StartMonitoring()
  {
    this._logger.LogInformation("Start monitoring");

    // Async void: the call returns at the first await, and the loop keeps running until
    // cancellation.
    this.AppServerMonitoring(this._cts.Token);
  }

  public void StopMonitoring()
  {
    this._logger.LogInformation("Stop monitoring");

    _cts.Cancel();
  }

  public TrackData GetMonitoringData()
  {
    var result = new TrackData();

    try
    {
      // If any reading throws, for example because the process is not found, the rest are skipped.
      // The catch then returns partial data with the exception message, and IsAnswer stays false.
      result.WelletecAppMemorySize = this._systemInfoService.GetProcessMemorySizeInMB("Welletec.Plm.AppServer");
      result.TotalMemory = this._systemInfoService.GetTotalMemoryInMB();
      result.AvailableMemory = this._systemInfoService.GetAvailableMemoryInMB();
      result.CPUUsedPercent = this._systemInfoService.GetCpuUsagePercent();

      LoodsmanAppServerStatus? appServerStatus = null;

      lock (_appServerStatusLock)
      {
        appServerStatus = _appServerStatus;
      }

      if (appServerStatus != null)
      {
        result.IsAnswer = true;
        result.ReferenceCount = appServerStatus.SessionCount;
        // A value outside the uint range throws and lands in the catch below.
        result.ResponseTime = Convert.ToUInt32(appServerStatus.ApiCallDurationAvg);
        result.ErrorMessage = appServerStatus.ErrorMessage;
      }
      else
      {
        // Null means the last poll failed or returned nothing.
        result.ErrorMessage = "Сервер приложений не отвечает.";
      }

      this._logger.LogTrace("GetMonitoringData: {0}", result.ToString());
    }
    catch (Exception ex)
    {
      result.ErrorMessage = ex.Message;

      this._logger.LogError(ex, ex.Message);
    }

    return result;
  }

  public void Dispose()
  {
    this.StopMonitoring();
  }

  private async void AppServerMonitoring(CancellationToken cancellationToken)
  {
    while (!cancellationToken.IsCancellationRequested)
    {
      LoodsmanAppServerStatus? appServerStatus = null;

      try
      {
        appServerStatus = await this._appServerHttpClient.GetServerStatusAsync(cancellationToken);

        this._logger.LogTrace("GetServerStatus: {0}", appServerStatus?.ToString());;
      }
      catch (Exception ex)
      {
        this._logger.LogError(ex, ex.Message);
      }
      finally
      {
        lock (_appServerStatusLock)
        {
          // Done in finally, so a failed poll replaces the previous status with null. Readers then
          // see "not answering", not stale data.
          _appServerStatus = appServerStatus;
        }
      }

      // The interval is in seconds: 10 gives 10000 ms. The wait ends early on cancellation, so
      // stopping does not wait out the interval.
      cancellationToken.WaitHandle.WaitOne(_monitoringOptions.AvailableCheckInterval * 1000);
    }
  }
}
