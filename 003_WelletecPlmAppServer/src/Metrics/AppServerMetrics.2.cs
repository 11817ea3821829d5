/*
 * Registers a set of pull-based instruments on one Meter when the object is built: OS uptime,
 * physical and virtual memory, per-CPU load, per-disk space, process memory, server uptime, HTTP
 * request count and session counts. Each callback runs only when a listener collects, and it reads
 * current values at that moment from the injected metricsProvider and AppServerMetricsProvider.
 * The class keeps only one piece of state of its own, the HTTP request counter. Callers raise that
 * counter through AddHttpRequest, and the counter callback reads it with Volatile.Read. Dispose
 * releases the Meter, which ends every instrument created on it.
 */
using Welletec.Plm.AppServer.Common.Metrics;
using Welletec.Plm.AppServer.Resources;
using System;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Threading;

namespace Welletec.Plm.AppServer.Metrics
{
    public class AppServerMetrics : IDisposable
    {
        /// <summary>
        /// The type's full name becomes the meter name, so a listener must subscribe by this name
        /// to receive any of the instruments below.
        /// </summary>
        internal static readonly string InstrumentationName = typeof(AppServerMetrics).FullName;
        /// <summary>
        /// Version can be null, and in that case the assembly_version tag on the server uptime
        /// counter is reported as null.
        /// </summary>
        internal static readonly string InstrumentationVersion = typeof(AppServerMetrics).Assembly.GetName().Version?.ToString();
        /// <summary>
        /// The prefixes are joined with dotted suffixes to form both the instrument names and the
        /// tag keys.
        /// </summary>
        internal static readonly string AppServerMetricsPrefix = "welletec.plm.appserver";
        internal static readonly string SystemInfoMetricsPrefix = "system.info";
        internal static readonly string ProcessInfoMetricsPrefix = "process.info";

        private readonly Meter _meter;
        private readonly AppServerMetricsProvider _appServerMetricsProvider;

        /// <summary>
        /// This value is changed only through Interlocked and read only through Volatile.
        /// Interlocked.Increment wraps it to int.MinValue after int.MaxValue.
        /// </summary>
        private int _httpRequestsCounter = 0;

        public AppServerMetrics(IMeterFactory meterFactory, IMetricsProvider metricsProvider, AppServerMetricsProvider appServerMetricsProvider)
        {
            _appServerMetricsProvider = appServerMetricsProvider;
            // The meter comes from the injected factory, and every instrument created in this
            // constructor attaches to it.
            _meter = meterFactory.Create(InstrumentationName);

            #region SystemInfoMetricsPrefix

            #region Uptime
            _meter.CreateObservableCounter(SystemInfoMetricsPrefix + ".uptime", () =>
            {
                // The cast drops the fraction, so 3600.9 seconds is reported as 3600. The OS
                // description, install date, time zone and host name go with every observation as
                // tags.
                return new Measurement<long>((long)metricsProvider.UpTimeProvider.GetSystemUpTime().TotalSeconds, new Dictionary<string, object?>
                {
                    [SystemInfoMetricsPrefix + ".os.description"] = metricsProvider.SystemInfoProvider.OSDescription,
                    [SystemInfoMetricsPrefix + ".os.install_date"] = metricsProvider.SystemInfoProvider.OSInstallDate,
                    [SystemInfoMetricsPrefix + ".os.time_zone"] = metricsProvider.SystemInfoProvider.TimeZone,
                    [SystemInfoMetricsPrefix + ".host_name"] = metricsProvider.SystemInfoProvider.HostName,
                });
            },
            unit: "s",
            description: "Количество секунд с момента запуска операционной системы.");
            #endregion

            #region Memory

            // Доступная физическая память
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".memory_available", () => metricsProvider.PhysicalMemoryProvider.TotalMemory - metricsProvider.PhysicalMemoryProvider.MemoryUsed,
            unit: "MB",
            description: "Количество доступной физической памяти.");

            // Общий размер физической памяти
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".memory_total", () => metricsProvider.PhysicalMemoryProvider.TotalMemory,
                unit: "MB",
                description: "Общее количество физической памяти.");
            // Использовано физической памяти, %
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".memory_usage", () =>
            {
                // Multiplying before dividing keeps the percentage from rounding to zero. For
                // example, 6000 used of 16000 gives 37.5, and the long cast cuts this to 37.
                return new Measurement<long>((long)(100 * metricsProvider.PhysicalMemoryProvider.MemoryUsed / metricsProvider.PhysicalMemoryProvider.TotalMemory), new Dictionary<string, object?>
                {
                    [SystemInfoMetricsPrefix + ".total_physical_memory"] = metricsProvider.PhysicalMemoryProvider.TotalMemory,
                });
            },
            unit: "percent",
            description: "Процент использования физической памяти.");

            // Доступная виртуальная память
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".virtual_memory_available", () => metricsProvider.SystemInfoProvider.FreeVirtualMemory,
            unit: "MB",
            description: "Количество доступной виртуальной памяти.");

            // Общий размер виртуальной памяти
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".virtual_memory_total", () => metricsProvider.SystemInfoProvider.TotalVirtualMemory,
                unit: "MB",
                description: "Общее количество виртуальной памяти.");
            // Использовано виртуальной памяти, %
            _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".virtual_memory_usage", () =>
            {
                // Used virtual memory is total minus free. For example, a total of 20000 with 5000
                // free gives 75. The tag still carries the physical memory total.
                return new Measurement<long>((long)(
                    100 * (metricsProvider.SystemInfoProvider.TotalVirtualMemory - metricsProvider.SystemInfoProvider.FreeVirtualMemory) / (metricsProvider.SystemInfoProvider.TotalVirtualMemory)
                    ), new Dictionary<string, object?>
                {
                    [SystemInfoMetricsPrefix + ".total_physical_memory"] = metricsProvider.PhysicalMemoryProvider.TotalMemory,
                });
            },
            unit: "percent",
            description: "Процент использования виртуальной памяти.");
            #endregion

            #region CPU
            // The CPU list is read once, so only CPUs present at construction get a callback.
            // Every callback uses the same instrument name and is told apart by its description
            // tag.
            var cpuInfo = metricsProvider.SystemInfoProvider.CpuInfo;
            foreach (var cpu in cpuInfo)
            {
                var cpuMetric = _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".cpu_usage", () =>
                {
                    // CpuInfo is read again on each collection, and the entry whose description
                    // matches the captured CPU is picked. First throws if no entry matches.
                    var cpuUsage = metricsProvider.SystemInfoProvider.CpuInfo.First(c => c.Description == cpu.Description).TotalUsage;
                    return new Measurement<int>(cpuUsage, new Dictionary<string, object?>
                           {
                               [SystemInfoMetricsPrefix + ".cpu.description"] = cpu.Description,
                           });
                },
                unit: "percent",
                description: "Загрузка процессора.");
            }
            #endregion

            #region Disks

            // The disk list is taken once. Disks that appear later get no gauges, and the label
            // and total size tags keep their values from this moment.
            var disks = metricsProvider.SystemInfoProvider.LogicalDisks;
            foreach (var disk in disks)
            {
                var diskFreeSpaceMetric = _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".disk.free_space", () =>
                {
                    // Only FreeSpace is read live, by looking up the captured caption. First
                    // throws if that caption is no longer listed.
                    var freeSpace = metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace;
                    return new Measurement<long>(freeSpace, new Dictionary<string, object?>
                    {
                        [SystemInfoMetricsPrefix + ".disk.caption"] = disk.Caption,
                        [SystemInfoMetricsPrefix + ".disk.label"] = disk.Label,
                        [SystemInfoMetricsPrefix + ".disk.total_size"] = disk.TotalSize,
                    });
                },
                unit: "MB",
                description: "Свободное место на диске " + disk.Caption);
            }

            foreach (var disk in disks)
            {
                var diskEmployedSpaceMetric = _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".disk.employ_space", () =>
                {
                    var freeSpace = metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace;
                    // The total comes from the construction-time snapshot and the free space is
                    // live. For example, 500000 total with 120000 free gives 380000.
                    var employedSpace = disk.TotalSize - freeSpace;
                    return new Measurement<long>(employedSpace, new Dictionary<string, object?>
                    {
                        [SystemInfoMetricsPrefix + ".disk.caption"] = disk.Caption,
                        [SystemInfoMetricsPrefix + ".disk.label"] = disk.Label,
                        [SystemInfoMetricsPrefix + ".disk.total_size"] = disk.TotalSize,
                    });
                },
                unit: "MB",
                description: "Занятое место на диске " + disk.Caption);
            }

            foreach (var disk in disks)
            {
                var diskEmployedSpacePercentCMetric = _meter.CreateObservableGauge(SystemInfoMetricsPrefix + ".disk.employ_space_percent", () =>
                {
                    var freeSpace = metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace;
                    // The division is done in double, so 380000 used of 500000 gives 76.0. The
                    // cast truncates, so 76.9 would be reported as 76.
                    var employedSpacePercent = (100.0 * (disk.TotalSize - freeSpace)) / disk.TotalSize;
                    return new Measurement<long>((long)employedSpacePercent, new Dictionary<string, object?>
                    {
                        [SystemInfoMetricsPrefix + ".disk.caption"] = disk.Caption,
                        [SystemInfoMetricsPrefix + ".disk.label"] = disk.Label,
                        [SystemInfoMetricsPrefix + ".disk.total_size"] = disk.TotalSize,
                    });
                },
                unit: "percent",
                description: "Процент использования дискового пространства. " + disk.Caption);
            }
            #endregion
            #endregion

            #region ProcessInfoMetricsPrefix
            _meter.CreateObservableGauge(ProcessInfoMetricsPrefix + ".memory_allocated", () => metricsProvider.PhysicalMemoryProvider.MemoryAllocatedByProcess,
                unit: "MB",
                description: "Количество памяти, выделенной процессу.");
            #endregion

            #region AppServerMetricsPrefix
            _meter.CreateObservableCounter(AppServerMetricsPrefix + ".uptime", () =>
            {
                // Server uptime is truncated to whole seconds, like the OS uptime. Each
                // observation is tagged with the assembly version and Resource.CommitShortSha.
                return new Measurement<long>((long)metricsProvider.UpTimeProvider.GetServerUpTime().TotalSeconds, new Dictionary<string, object?>
                {
                    [AppServerMetricsPrefix + ".assembly_version"] = InstrumentationVersion,
                    [AppServerMetricsPrefix + ".source_code_id"] = Resource.CommitShortSha,
                });
            },
            unit: "s",
            description: "Количество секунд с момента запуска Сервера Приложений.");

            // The counter reports the running total since this object was built. Volatile.Read
            // makes sure the collector sees the latest Interlocked increment.
            _meter.CreateObservableCounter(AppServerMetricsPrefix + ".http.requests_count", () => Volatile.Read(ref _httpRequestsCounter),
                unit: "times",
                description: "Общее количество запросов.");

            _meter.CreateObservableGauge(AppServerMetricsPrefix + ".session_count", () => appServerMetricsProvider.SessionCount,
                unit: "units",
                description: "Количество клиентских сессий.");
            // The ten-minute window in the description is applied by the provider, not here.
            _meter.CreateObservableGauge(AppServerMetricsPrefix + ".active_session_count", () => appServerMetricsProvider.ActiveSessionCount,
                unit: "units",
                description: "Количество активных клиентских сессий (последнее действие 10 минут назад и позже).");
            // One callback returns several measurements, one for each database that has sessions.
            _meter.CreateObservableGauge(AppServerMetricsPrefix + ".db.session_count", () => UpdateDbSessions(),
                unit: "units",
                description: "Количество сессий БД.");
            #endregion
        }

        /// <summary>
        /// Each name/count pair becomes a measurement tagged with the database name under the
        /// system.info prefix. The provider builds a fresh dictionary on every collection.
        /// </summary>
        IEnumerable<Measurement<int>> UpdateDbSessions()
        {
            return _appServerMetricsProvider.DbSessionCount
                .Select(p => new Measurement<int>(p.Value, new Dictionary<string, object?>
                {
                    [SystemInfoMetricsPrefix + ".database"] = p.Key,
                }));
        }

        /// <summary>
        /// The increment is atomic, so concurrent request handlers never lose counts.
        /// </summary>
        public void AddHttpRequest()
        {
            Interlocked.Increment(ref _httpRequestsCounter);
        }

        public void Dispose()
        {
            // The null-conditional call leaves Dispose harmless if the meter was never assigned.
            _meter?.Dispose();
        }
    }
}
