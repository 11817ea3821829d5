using System.Diagnostics;

namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Информация о времени запуска системы и сервера.
/// </summary>
public class UpTimeProvider
{
    private readonly DateTimeOffset ServerStartTime;
    private readonly ISystemInfoProvider _systemInfoProvider;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="UpTimeProvider"/>.
    /// </summary>
    /// <param name="systemInfoProvider">Провайдер системной информации.</param>
    public UpTimeProvider(ISystemInfoProvider systemInfoProvider)
    {
        using Process process = Process.GetCurrentProcess();
        // The start time is stored in UTC so that subtracting from UtcNow is consistent.
        ServerStartTime = process.StartTime.ToUniversalTime();
        _systemInfoProvider = systemInfoProvider;
    }

    /// <summary>
    /// Возвращает время непрерывной работы сервера.
    /// </summary>
    /// <returns>Время сервера.</returns>
    public TimeSpan GetServerUpTime()
    {
        DateTimeOffset now = DateTime.UtcNow;
        return now - ServerStartTime;
    }

    /// <summary>
    /// Возвращает время непрерывной работы системы.
    /// </summary>
    /// <returns>Время системы.</returns>
    public TimeSpan GetSystemUpTime()
    {
        DateTimeOffset now = DateTime.UtcNow;
        // Reads the provider's StartTime, which the platform providers fix at their construction.
        return now - _systemInfoProvider.StartTime;
    }
}
