/*
 * Registers observable instruments on a meter taken from the meter factory; their callbacks run
 * only when a metrics listener collects, so every value is read fresh from the providers at that
 * moment. System-level readings come from the metrics provider, and session figures come from the
 * app server metrics provider. The request count is the only state the class keeps itself:
 * AddHttpRequest increments it and a counter callback reports it. Dispose releases the meter, so
 * instruments must not be expected to report after that.
 */
using System.Diagnostics.Metrics;

using Welletec.Plm.AppServer.Common.Metrics;
using Welletec.Plm.AppServer.Resources;

namespace Welletec.Plm.AppServer.Metrics;

public class AppServerMetrics : IDisposable
{
	/// <summary>
	/// The meter is created under the full type name, so listeners subscribe to that name to
	/// receive all these instruments.
	/// </summary>
	internal static readonly string InstrumentationName = typeof(AppServerMetrics).FullName!;
	internal static readonly string InstrumentationVersion = typeof(AppServerMetrics).Assembly.GetName().Version?.ToString()!;
	internal static readonly string AppServerMetricsPrefix = "welletec.plm.appserver";
	internal static readonly string SystemInfoMetricsPrefix = "system.info";
	internal static readonly string ProcessInfoMetricsPrefix = "process.info";

	private readonly Meter _meter;
	private readonly AppServerMetricsProvider _appServerMetricsProvider;
	/// <summary>
	/// Shared between AddHttpRequest, which may run on many threads, and the requests_count
	/// callback; it is changed only through Interlocked.
	/// </summary>
	private int _httpRequestsCounter;

	public AppServerMetrics(IMeterFactory meterFactory, IMetricsProvider metricsProvider, AppServerMetricsProvider appServerMetricsProvider)
	{
		_appServerMetricsProvider = appServerMetricsProvider;
		_meter = meterFactory.Create(InstrumentationName);

		// The casts drop fractions of a second, so 3661.9 seconds of system uptime is reported as
		// 3661. The OS tags are read again on every collection.
		_meter.CreateObservableCounter<long>(
			$"{SystemInfoMetricsPrefix}.uptime",
			() => new Measurement<long>(
				(long)metricsProvider.UpTimeProvider.GetSystemUpTime().TotalSeconds,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.os.description", metricsProvider.SystemInfoProvider.OSDescription },
					{ $"{SystemInfoMetricsPrefix}.os.install_date", metricsProvider.SystemInfoProvider.OSInstallDate },
					{ $"{SystemInfoMetricsPrefix}.os.time_zone", metricsProvider.SystemInfoProvider.TimeZone },
					{ $"{SystemInfoMetricsPrefix}.host_name", metricsProvider.SystemInfoProvider.HostName },
				}),
			unit: "s",
			description: "Количество секунд с момента запуска операционной системы.");

		// Available memory is total minus used, for example 16384 - 6000 = 10384.
		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.memory_available",
			() => metricsProvider.PhysicalMemoryProvider.TotalMemory - metricsProvider.PhysicalMemoryProvider.MemoryUsed,
			unit: "MB",
			description: "Количество доступной физической памяти.");
		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.memory_total",
			() => metricsProvider.PhysicalMemoryProvider.TotalMemory,
			unit: "MB",
			description: "Общее количество физической памяти.");
		// Multiplying by 100 in long before dividing keeps the integer percentage from collapsing
		// to zero. For example, 100 * 6000 / 16384 = 36, with the .6 dropped.
		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.memory_usage",
			() => new Measurement<long>(
				100L * metricsProvider.PhysicalMemoryProvider.MemoryUsed / metricsProvider.PhysicalMemoryProvider.TotalMemory,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.total_physical_memory", metricsProvider.PhysicalMemoryProvider.TotalMemory },
				}),
			unit: "percent",
			description: "Процент использования физической памяти.");

		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.virtual_memory_available",
			() => metricsProvider.SystemInfoProvider.FreeVirtualMemory,
			unit: "MB",
			description: "Количество доступной виртуальной памяти.");
		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.virtual_memory_total",
			() => metricsProvider.SystemInfoProvider.TotalVirtualMemory,
			unit: "MB",
			description: "Общее количество виртуальной памяти.");
		// Used virtual memory is derived as total minus free, then turned into a percentage the
		// same way as physical memory.
		_meter.CreateObservableGauge(
			$"{SystemInfoMetricsPrefix}.virtual_memory_usage",
			() => new Measurement<long>(100L * (metricsProvider.SystemInfoProvider.TotalVirtualMemory - metricsProvider.SystemInfoProvider.FreeVirtualMemory) / metricsProvider.SystemInfoProvider.TotalVirtualMemory,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.total_physical_memory", metricsProvider.PhysicalMemoryProvider.TotalMemory },
				}),
			unit: "percent",
			description: "Процент использования виртуальной памяти.");

		// One gauge is registered per CPU present at construction. Each callback looks its CPU up
		// again by Description so that the current usage is reported, and the description tag
		// tells the series apart.
		foreach (var cpu in metricsProvider.SystemInfoProvider.CpuInfo)
		{
			_meter.CreateObservableGauge(
				$"{SystemInfoMetricsPrefix}.cpu_usage",
				() => new Measurement<int>(
					metricsProvider.SystemInfoProvider.CpuInfo.First(c => c.Description == cpu.Description).TotalUsage,
					new Dictionary<string, object?>
					{
						{ $"{SystemInfoMetricsPrefix}.cpu.description", cpu.Description },
					}),
				unit: "percent",
				description: "Загрузка процессора.");
		}

		// Free space is matched by Caption at collection time. The label and total size tags are
		// taken once, when the gauge is registered.
		foreach (var disk in metricsProvider.SystemInfoProvider.LogicalDisks)
		{
			_meter.CreateObservableGauge(
				$"{SystemInfoMetricsPrefix}.disk.free_space",
				() => new Measurement<long>(metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.disk.caption", disk.Caption },
					{ $"{SystemInfoMetricsPrefix}.disk.label", disk.Label },
					{ $"{SystemInfoMetricsPrefix}.disk.total_size", disk.TotalSize },
				}),
				unit: "MB",
				description: $"Свободное место на диске {disk.Caption}");
		}

		foreach (var disk in metricsProvider.SystemInfoProvider.LogicalDisks)
		{
			// Used space subtracts the current free space from the total size captured at
			// registration, for example 500000 - 120000 = 380000.
			_meter.CreateObservableGauge(
				$"{SystemInfoMetricsPrefix}.disk.employ_space",
				() => new Measurement<long>(disk.TotalSize - metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.disk.caption", disk.Caption },
					{ $"{SystemInfoMetricsPrefix}.disk.label", disk.Label },
					{ $"{SystemInfoMetricsPrefix}.disk.total_size", disk.TotalSize },
				}),
				unit: "MB",
				description: $"Занятое место на диске {disk.Caption}");
		}

		foreach (var disk in metricsProvider.SystemInfoProvider.LogicalDisks)
		{
			// The percentage is computed in double and then truncated, for example (500000 -
			// 120000) / 500000 * 100 = 76.
			_meter.CreateObservableGauge(
				$"{SystemInfoMetricsPrefix}.disk.employ_space_percent",
				() => new Measurement<long>((long)(((double)disk.TotalSize - (double)metricsProvider.SystemInfoProvider.LogicalDisks.First(d => d.Caption == disk.Caption).FreeSpace) / disk.TotalSize * 100),
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.disk.caption", disk.Caption },
					{ $"{SystemInfoMetricsPrefix}.disk.label", disk.Label },
					{ $"{SystemInfoMetricsPrefix}.disk.total_size", disk.TotalSize },
				}),
				unit: "percent",
				description: $"Процент использования дискового пространства. {disk.Caption}");
		}

		_meter.CreateObservableGauge(
			$"{ProcessInfoMetricsPrefix}.memory_allocated",
			() => metricsProvider.PhysicalMemoryProvider.MemoryAllocatedByProcess,
			"MB",
			"Количество памяти, выделенной процессу.");

		// The tags attach the assembly version and the source code id to the server uptime, so
		// each reading identifies the running build.
		_meter.CreateObservableCounter(
			$"{AppServerMetricsPrefix}.uptime",
			() => new Measurement<long>(
				(long)metricsProvider.UpTimeProvider.GetServerUpTime().TotalSeconds,
				new Dictionary<string, object?>
				{
					{ $"{AppServerMetricsPrefix}.assembly_version", InstrumentationVersion },
					{ $"{AppServerMetricsPrefix}.source_code_id", Resource.CommitShortSha },
				}),
			unit: "s",
			description: "Количество секунд с момента запуска Сервера Приложений.");

		// Reports the running total accumulated by AddHttpRequest since this instance was created.
		_meter.CreateObservableCounter(
			$"{AppServerMetricsPrefix}.http.requests_count",
			() => _httpRequestsCounter,
			unit: "times",
			description: "Общее количество запросов.");

		_meter.CreateObservableGauge(
			$"{AppServerMetricsPrefix}.session_count",
			() => appServerMetricsProvider.SessionCount,
			unit: "units",
			description: "Количество клиентских сессий.");

		_meter.CreateObservableGauge(
			$"{AppServerMetricsPrefix}.active_session_count",
			() => appServerMetricsProvider.ActiveSessionCount,
			unit: "units",
			description: $"Количество активных клиентских сессий (последнее действие 10 минут назад и позже).");

		// The callback returns several measurements, one per database, instead of a single value.
		_meter.CreateObservableGauge(
			$"{AppServerMetricsPrefix}.db.session_count",
			() => UpdateDbSessions(),
			unit: "units",
			description: $"Количество сессий БД.");
	}

	/// <summary>
	/// Rebuilds the per-database counts on every collection. Each entry becomes a measurement
	/// tagged with its database name, so a database with no sessions produces no measurement.
	/// </summary>
	private IEnumerable<Measurement<int>> UpdateDbSessions()
	{
		return _appServerMetricsProvider.DbSessionCount
			.Select(p => new Measurement<int>(
				p.Value,
				new Dictionary<string, object?>
				{
					{ $"{SystemInfoMetricsPrefix}.database", p.Key },
				}));
	}

	public void AddHttpRequest()
	{
		// Interlocked keeps concurrent increments from being lost.
		Interlocked.Increment(ref _httpRequestsCounter);
	}

	public void Dispose()
	{
		// Disposing the meter stops all of the callbacks registered above from being collected.
		_meter?.Dispose();
	}
}
