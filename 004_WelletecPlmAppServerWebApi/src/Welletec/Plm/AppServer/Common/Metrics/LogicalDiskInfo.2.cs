namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Информация о подключенном к серверу диске.
/// </summary>
public class LogicalDiskInfo
{
    /// <summary>
    /// Имя диска.
    /// </summary>
    public string? Caption { get; set; }

    /// <summary>
    /// Метка диска.
    /// </summary>
    public string? Label { get; set; }

    /// <summary>
    /// Свободное пространство (в Мбайтах).
    /// </summary>
    public long FreeSpace { get; set; }

    /// <summary>
    /// Общий размер (в Мбайтах).
    /// </summary>
    public long TotalSize { get; set; }
}
