/*
 * Bundles the three metric sources behind one object. The given system info provider is kept as is
 * and also passed to a new UpTimeProvider, while the physical memory provider is always a fresh
 * default instance.
 */
namespace Welletec.Plm.AppServer.Common.Metrics
{
    public sealed class MetricsProvider : IMetricsProvider
    {
        public UpTimeProvider UpTimeProvider { get; }

        public ISystemInfoProvider SystemInfoProvider { get; }

        public IPhysicalMemoryProvider PhysicalMemoryProvider { get; }

        public MetricsProvider(ISystemInfoProvider systemInfoProvider)
        {
            UpTimeProvider = new UpTimeProvider(systemInfoProvider);
            SystemInfoProvider = systemInfoProvider;
            PhysicalMemoryProvider = new PhysicalMemoryProvider();
        }
    }
}
