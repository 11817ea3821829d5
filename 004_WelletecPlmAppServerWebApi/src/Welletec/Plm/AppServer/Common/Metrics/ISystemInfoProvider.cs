using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// StartTime is captured at application start, not per call, while the memory, CPU and disk lists
/// describe the host; CpuInfo and LogicalDisks are mutable lists, so callers should not modify
/// them.
/// </summary>
public interface ISystemInfoProvider
{
    /// <summary>
    /// Краткое описание ОС, на которой запущен Web API
    /// </summary>
    string OSDescription { get; }

    /// <summary>
    /// Часовой пояс системы, на которой запущен Web API
    /// </summary>
    string TimeZone { get; }

    /// <summary>
    /// Локальное время системы, на которой запущен Web API при запуске приложения
    /// </summary>
    DateTimeOffset StartTime { get; }

    /// <summary>
    /// Локальное время установки ОС
    /// </summary>
    DateTimeOffset OSInstallDate { get; }

    /// <summary>
    /// Имя хоста
    /// </summary>
    string HostName { get; }

    /// <summary>
    /// Общая доступная виртуальная память
    /// </summary>
    long TotalVirtualMemory { get; }

    /// <summary>
    /// Доступная виртуальная память
    /// </summary>
    long FreeVirtualMemory { get; }

    /// <summary>
    /// Сведения о доступных ресурсах процессоров
    /// </summary>
    List<CpuInfo> CpuInfo { get; }

    /// <summary>
    /// Сведения о логических дисках
    /// </summary>
    List<LogicalDiskInfo> LogicalDisks { get; }
}
