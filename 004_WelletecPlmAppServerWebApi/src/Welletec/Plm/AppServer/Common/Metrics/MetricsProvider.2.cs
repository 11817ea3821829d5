namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Провайдер параметров производительности.
/// </summary>
public sealed class MetricsProvider : IMetricsProvider
{
    /// <inheritdoc cref="IMetricsProvider.UpTimeProvider"/>
    public UpTimeProvider UpTimeProvider { get; }

    /// <inheritdoc cref="IMetricsProvider.SystemInfoProvider"/>
    public ISystemInfoProvider SystemInfoProvider { get; }

    /// <inheritdoc cref="IMetricsProvider.PhysicalMemoryProvider"/>
    public IPhysicalMemoryProvider PhysicalMemoryProvider { get; }

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="MetricsProvider"/>.
    /// </summary>
    /// <param name="systemInfoProvider">Провайдер системной информации.</param>
    public MetricsProvider(ISystemInfoProvider systemInfoProvider)
    {
        // UpTimeProvider captures the current process start time at construction.
        UpTimeProvider = new UpTimeProvider(systemInfoProvider);
        SystemInfoProvider = systemInfoProvider;
        PhysicalMemoryProvider = new PhysicalMemoryProvider();
    }
}
