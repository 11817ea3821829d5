namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Groups the three host metric sources so one instance can serve uptime, system and memory data
/// together.
/// </summary>
public interface IMetricsProvider
{
    /// <summary>
    /// Провайдер, возвращающий время работы Web API
    /// </summary>
    UpTimeProvider UpTimeProvider { get; }

    /// <summary>
    /// Провайдер информации о системе, на которой запущен Web API
    /// </summary>
    ISystemInfoProvider SystemInfoProvider { get; }

    /// <summary>
    /// Провайдер информации о доступной памяти системы, на которой запущен Web API
    /// </summary>
    public IPhysicalMemoryProvider PhysicalMemoryProvider { get; }
}
