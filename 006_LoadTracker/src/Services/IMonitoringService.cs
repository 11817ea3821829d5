/*
 * Contract for starting and stopping monitoring and reading the collected TrackData.
 */
using LoadTracker.Models;

namespace LoadTracker.Services;

public interface IMonitoringService
{
  public void StartMonitoring();

  public void StopMonitoring();

  public TrackData GetMonitoringData();
}
