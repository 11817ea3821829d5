/*
 * Contract for process memory, available and total memory, and CPU percent.
 */
namespace LoadTracker.Services;

public interface ISystemInfoService
{
  public long GetProcessMemorySizeInMB(string processName);

  public long GetAvailableMemoryInMB();

  public long GetTotalMemoryInMB();

  public float GetCpuUsagePercent();
}
