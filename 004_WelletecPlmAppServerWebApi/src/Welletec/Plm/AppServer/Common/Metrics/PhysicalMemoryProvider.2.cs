/*
 * Reports memory figures in whole megabytes. Total and used memory come from the GC memory info;
 * process memory is private bytes. Each read queries afresh.
 */
namespace Welletec.Plm.AppServer.Common.Metrics;
using System.Diagnostics;

/// <summary>
/// Провайдер информации о физической памяти.
/// </summary>
public class PhysicalMemoryProvider : IPhysicalMemoryProvider
{
    /// <summary>
    /// Bytes per megabyte; division truncates, so 1572864 bytes gives 1.
    /// </summary>
    private const long MbDivider = 1048576;

    /// <inheritdoc cref="IPhysicalMemoryProvider.TotalMemory"/>
    public long TotalMemory => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / MbDivider;

    /// <inheritdoc cref="IPhysicalMemoryProvider.MemoryUsed"/>
    public long MemoryUsed => GC.GetGCMemoryInfo().MemoryLoadBytes / MbDivider;

    /// <inheritdoc cref="IPhysicalMemoryProvider.MemoryAllocatedByProcess"/>
    public long MemoryAllocatedByProcess => Process.GetCurrentProcess().PrivateMemorySize64 / MbDivider;
}
