/*
 * Polls the application server for its status in the background and, on request, joins the latest
 * result with local memory and CPU figures. StartMonitoring launches a fire-and-forget loop that
 * stores each poll's result, or null when the poll fails, in a field shared under a lock.
 * GetMonitoringData reads that field and queries the system info service afresh on each call.
 * StopMonitoring and Dispose cancel the one shared token, which ends the loop and cuts short its
 * wait between polls.
 */
using Welletec.Plm.Common.AppServer;

using LoadTracker.HttpClients;
using LoadTracker.Models;
using LoadTracker.Options;

using Microsoft.Extensions.Options;

using System.Collections.Concurrent;
using System.Timers;

namespace LoadTracker.Services;

public class MonitoringService : IMonitoringService, IDisposable
{
    #region Fields
    private readonly MonitoringOptions _monitoringOptions;
    private readonly IAppServerHttpClient _appServerHttpClient;
    private readonly ISystemInfoService _systemInfoService;
    private readonly ILogger<MonitoringService> _logger;

    /// <summary>
    /// Null means no poll has succeeded yet or the latest poll failed.
    /// </summary>
    private volatile LoodsmanAppServerStatus? _appServerStatus;

    /// <summary>
    /// Created once; after cancellation, a second StartMonitoring exits its loop at once.
    /// </summary>
    private readonly CancellationTokenSource _cts = new();

    private readonly object _appServerStatusLock = new();
    #endregion

    #region Constructors
    public MonitoringService(MonitoringOptions monitoringOptions, IAppServerHttpClient appServerHttpClient, ISystemInfoService systemInfoService, ILogger<MonitoringService> logger)
    {
        _monitoringOptions = monitoringOptions;
        _appServerHttpClient = appServerHttpClient;
        _systemInfoService = systemInfoService;
        _logger = logger;
    }
    #endregion

    #region Public
    public void StartMonitoring()
    {
        _logger.LogInformation("Start monitoring");
        AppServerMonitoring(_cts.Token);
    }

    public void StopMonitoring()
    {
        _logger.LogInformation("Stop monitoring");
        _cts.Cancel();
    }

    /// <summary>
    /// Never throws: any failure leaves the remaining fields at their defaults and puts its message
    /// in ErrorMessage.
    /// </summary>
    public TrackData GetMonitoringData()
    {
        var result = new TrackData();
        try
        {
            // Read first, so if that process is not running, the exception skips memory, CPU and
            // status entirely.
            result.WelletecAppMemorySize = _systemInfoService.GetProcessMemorySizeInMB("Welletec.Plm.AppServer");
            result.TotalMemory = _systemInfoService.GetTotalMemoryInMB();
            result.AvailableMemory = _systemInfoService.GetAvailableMemoryInMB();
            result.CPUUsedPercent = _systemInfoService.GetCpuUsagePercent();
            LoodsmanAppServerStatus? appServerStatus = null;

            // Takes one snapshot so that the null check and the reads below see the same status.
            lock (_appServerStatusLock)
            {
                appServerStatus = _appServerStatus;
            }

            if (appServerStatus != null)
            {
                result.IsAnswer = true;
                result.ReferenceCount = appServerStatus.SessionCount;
                // An average outside the UInt32 range throws here and ends in the catch below.
                result.ResponseTime = Convert.ToUInt32(appServerStatus.ApiCallDurationAvg);
                result.ErrorMessage = appServerStatus.ErrorMessage;
            }
            else
            {
                // IsAnswer stays false and a fixed not-responding message is reported.
                result.ErrorMessage = "Сервер приложений не отвечает.";
            }

            _logger.LogTrace("GetMonitoringData: {0}", result.ToString());
        }
        catch (Exception ex)
        {
            result.ErrorMessage = ex.Message;
            _logger.LogError(ex, ex.Message);
        }
        return result;
    }
    #endregion

    #region Private
    /// <summary>
    /// Being async void, the loop hands control back to StartMonitoring at the first await, and no
    /// caller observes its completion.
    /// </summary>
    private async void AppServerMonitoring(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            LoodsmanAppServerStatus? appServerStatus = null;
            try
            {
                appServerStatus = await _appServerHttpClient.GetServerStatusAsync(cancellationToken);
                _logger.LogTrace("GetServerStatus: {0}", appServerStatus?.ToString());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
            }
            finally
            {
                // Runs even after a failure, so a failed poll replaces the previous status with
                // null instead of leaving stale data.
                lock (_appServerStatusLock)
                {
                    _appServerStatus = appServerStatus;
                }
            }
            // Blocks the thread rather than awaiting, for the interval in seconds (e.g. 10 becomes
            // 10000 ms); cancellation wakes it early.
            cancellationToken.WaitHandle.WaitOne(_monitoringOptions.AvailableCheckInterval * 1000);
        }
    }
    #endregion

    #region Dispose
    public void Dispose() => StopMonitoring();
    #endregion
}
