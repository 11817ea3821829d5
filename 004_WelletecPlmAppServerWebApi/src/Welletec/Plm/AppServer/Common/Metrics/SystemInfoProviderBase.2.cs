using System.Runtime.InteropServices;

namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Базовый класс-поставщик системной информации.
/// </summary>
public abstract class SystemInfoProviderBase : ISystemInfoProvider
{
    /// <summary>
    /// 1024 is used for both B→KB and KB→MB steps; 3,145,728 bytes gives 3 MB.
    /// </summary>
    private const long KbDivider = 1024;

    /// <inheritdoc cref="ISystemInfoProvider.StartTime"/>
    public abstract DateTimeOffset StartTime { get; }

    /// <inheritdoc cref="ISystemInfoProvider.OSInstallDate"/>
    public abstract DateTimeOffset OSInstallDate { get; }

    /// <inheritdoc cref="ISystemInfoProvider.TotalVirtualMemory"/>
    public abstract long TotalVirtualMemory { get; }

    /// <inheritdoc cref="ISystemInfoProvider.FreeVirtualMemory"/>
    public abstract long FreeVirtualMemory { get; }

    /// <inheritdoc cref="ISystemInfoProvider.OSDescription"/>
    public string OSDescription => RuntimeInformation.OSDescription;

    /// <inheritdoc cref="ISystemInfoProvider.CpuInfo"/>
    public abstract List<CpuInfo> CpuInfo { get; }

    /// <inheritdoc cref="ISystemInfoProvider.TimeZone"/>
    public string TimeZone => TimeZoneInfo.Local.DisplayName;

    /// <inheritdoc cref="ISystemInfoProvider.HostName"/>
    public string HostName => System.Net.Dns.GetHostEntry("localhost").HostName;

    /// <inheritdoc cref="ISystemInfoProvider.LogicalDisks"/>
    public List<LogicalDiskInfo> LogicalDisks => GetLogicalDisks();

    /// <summary>
    /// Конвертирует байты в мегабайты.
    /// </summary>
    /// <param name="bytesQuantity">Количество байт.</param>
    /// <returns>Количество мегабайт.</returns>
    protected static long ConvertBToMB(long bytesQuantity)
    {
        return bytesQuantity / KbDivider / KbDivider;
    }

    /// <summary>
    /// Конвертирует килобайты в мегабайты.
    /// </summary>
    /// <param name="bytesQuantity">Количество килобайт.</param>
    /// <returns>Количество мегабайт.</returns>
    protected static long ConvertKBToMB(ulong bytesQuantity)
    {
        // The input is in kB, so a single division yields MB. Values above long.MaxValue wrap
        // negative on the cast.
        return (long)bytesQuantity / KbDivider;
    }

    /// <summary>
    /// Возвращает значение указанного свойства WMI-объекта.
    /// </summary>
    /// <typeparam name="T">Изоморфный тип свойства.</typeparam>
    /// <param name="obj">Свойство WMI-объекта.</param>
    /// <returns>Значение.</returns>
    protected static T GetPropertyValue<T>(object? obj) where T : struct
    {
        // A null WMI value becomes default(T). The unboxing cast requires T to match the boxed
        // type exactly, or it throws.
        return obj == null ? default : (T)obj;
    }

    /// <summary>
    /// Возвращает строку из указанного свойства WMI-объекта.
    /// </summary>
    /// <param name="obj">Свойство WMI-объекта.</param>
    /// <returns>Значение.</returns>
    protected static string GetPropertyString(object? obj)
    {
        return obj as string ?? string.Empty;
    }

    /// <summary>
    /// Возвращает строки из указанного файла.
    /// </summary>
    /// <param name="path">Имя файла.</param>
    /// <returns>Данные из файла.</returns>
    protected static string[] TryReadLinesFromFile(string path)
    {
        // Any read error, such as a missing /proc file on another OS, gives an empty array, so
        // callers report 0 or an empty list.
        try
        {
            return File.ReadAllLines(path);
        }
        catch
        {
            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Извлекает информацию о памяти из строки.
    /// </summary>
    /// <param name="meminfo">Список строк с информацией системного файла.</param>
    /// <param name="token">Токен.</param>
    /// <returns>Информация о памяти.</returns>
    protected static long GetBytesFromLine(string[] meminfo, string token)
    {
        // Only lines that end in "kB" are accepted. For example, "SwapTotal:  2097152 kB" gives
        // 2048 MB.
        string? line = meminfo.FirstOrDefault(line => line.StartsWith(token) && line.EndsWith("kB"));
        if (line == null)
        {
            return 0;
        }

        if (ulong.TryParse(line.Replace(token, string.Empty).Replace("kB", string.Empty).Trim(), out ulong value))
        {
            return ConvertKBToMB(value);
        }

        return 0;
    }

    /// <summary>
    /// Возвращает список подключенных к серверу дисков.
    /// </summary>
    /// <returns>Список информации о подключенных к серверу дисках.</returns>
    protected static List<LogicalDiskInfo> GetLogicalDisks()
    {
        // Only fixed, ready drives are listed; sizes are in whole MB, rounded down.
        return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady).Select(d => new LogicalDiskInfo
        {
            Caption = d.Name,
            Label = d.VolumeLabel,
            FreeSpace = ConvertBToMB(d.TotalFreeSpace),
            TotalSize = ConvertBToMB(d.TotalSize)
        }).ToList();
    }
}
