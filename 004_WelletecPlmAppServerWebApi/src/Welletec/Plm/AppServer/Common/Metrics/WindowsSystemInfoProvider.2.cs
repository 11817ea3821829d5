/*
 * Supplies Windows host metrics for the shared base class. Boot time and install date are captured
 * once at construction. CPU info is queried through WMI from Win32_Processor on every read, giving
 * one entry per processor object with its name and current load percentage.
 */
using System.Management;

namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Реализация <see cref="ISystemInfoProvider"/> для ОС Windows.
/// </summary>
public sealed partial class WindowsSystemInfoProvider : SystemInfoProviderBase
{
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="WindowsSystemInfoProvider"/>.
    /// </summary>
    public WindowsSystemInfoProvider()
    {
        // Both values are computed once, so they stay fixed for the lifetime of the instance.
        StartTime = GetStartTime();
        OSInstallDate = GetInstallDate();
    }

    /// <inheritdoc cref="ISystemInfoProvider.StartTime"/>
    public override DateTimeOffset StartTime { get; }

    /// <inheritdoc cref="ISystemInfoProvider.OSInstallDate"/>
    public override DateTimeOffset OSInstallDate { get; }

    /// <inheritdoc cref="ISystemInfoProvider.TotalVirtualMemory"/>
    public override long TotalVirtualMemory => GetTotalVirtualMemory();

    /// <inheritdoc cref="ISystemInfoProvider.FreeVirtualMemory"/>
    public override long FreeVirtualMemory => GetFreeVirtualMemory();

    /// <inheritdoc cref="ISystemInfoProvider.CpuInfo"/>
    public override List<CpuInfo> CpuInfo => GetCpuInfo();

    private static List<CpuInfo> GetCpuInfo()
    {
        using ManagementObjectSearcher searcher = new(@"SELECT Name, LoadPercentage FROM Win32_Processor");
        List<CpuInfo> info = new();
        foreach (var o in searcher.Get())
        {
            // LoadPercentage is read as ushort; a null Name becomes an empty string and a null
            // load becomes 0 through the base helpers.
            info.Add(new CpuInfo { Description = GetPropertyString(o.Properties["Name"].Value), TotalUsage = GetPropertyValue<ushort>(o.Properties["LoadPercentage"].Value) });
        }

        return info;
    }
}
