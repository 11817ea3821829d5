namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// All values are raw long counts; MemoryUsed covers the OS and all processes, so it is at least
/// MemoryAllocatedByProcess.
/// </summary>
public interface IPhysicalMemoryProvider
{
    /// <summary>
    /// Общее количество доступной памяти
    /// </summary>
    public long TotalMemory { get; }

    /// <summary>
    /// Совокупное количество используемой памяти ОС и выделенной памяти процессами
    /// </summary>
    public long MemoryUsed { get; }

    /// <summary>
    /// Количество выделенной памяти процессом
    /// </summary>
    public long MemoryAllocatedByProcess { get; }

}
