/*
 * Collects Linux host metrics by reading /proc files and running external commands. Boot time and
 * OS install date are computed once in the constructor; swap and CPU figures are recomputed on
 * every property read. CPU info is built from /proc/cpuinfo, grouping logical processors by
 * physical id. Usage comes from two /proc/stat samples taken 200 ms apart, so each CpuInfo read
 * blocks for about that long.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.Common.Metrics;

/// <summary>
/// Реализация <see cref="ISystemInfoProvider"/> для ОС Linux.
/// </summary>
public sealed class LinuxSystemInfoProvider : SystemInfoProviderBase
{
    /// <summary>
    /// Инициализирует новый экземпляр <see cref="LinuxSystemInfoProvider"/>.
    /// </summary>
    public LinuxSystemInfoProvider()
    {
        // Both values are fixed for the lifetime of the instance, and computing them may start
        // several external processes.
        StartTime = GetStartTime();
        OSInstallDate = GetOSInstallDate();
    }

    /// <inheritdoc cref="ISystemInfoProvider.StartTime"/>
    public override DateTimeOffset StartTime { get; }

    /// <inheritdoc cref="ISystemInfoProvider.OSInstallDate"/>
    public override DateTimeOffset OSInstallDate { get; }

    /// <inheritdoc cref="ISystemInfoProvider.TotalVirtualMemory"/>
    public override long TotalVirtualMemory => GetTotalVirtualMemory();

    /// <inheritdoc cref="ISystemInfoProvider.FreeVirtualMemory"/>
    public override long FreeVirtualMemory => GetFreeVirtualMemory();

    /// <inheritdoc cref="ISystemInfoProvider.CpuInfo"/>
    public override List<CpuInfo> CpuInfo => GetCpuInfo();

    private DateTimeOffset GetStartTime()
    {
        try
        {
            // uptime -s prints the boot moment as text. If the command is missing or its output
            // does not parse, the fallback subtracts /proc/uptime seconds from the current time.
            return GetDate("uptime", "-s");
        }
        catch
        {
            return DateTimeOffset.UtcNow - GetUptimeFromProc();
        }
    }

    private DateTimeOffset GetOSInstallDate()
    {
        try
        {
            // Uses the birth time of the root directory. Any start or parse failure throws out of
            // GetDate and moves on to the dumpe2fs fallback.
            return GetDate("stat", "-c %w /");
        }
        catch
        {
            try
            {
                using Process process = new();
                // A shell is needed for the command substitution: df finds the device mounted at
                // root, and tail drops the header line. dumpe2fs -h then prints that filesystem's
                // superblock header.
                process.StartInfo = new ProcessStartInfo()
                {
                    FileName = "/bin/sh",
                    Arguments = "-c \"dumpe2fs -h $(df --output=source / | tail -n1)\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                process.Start();
                process.WaitForExit();

                string result = process.StandardOutput.ReadToEnd();
                // Captures the text after "Filesystem created:" up to the end of that line.
                Match match = Regex.Match(result, @"Filesystem created:\s*(.+)");
                // If there is no match or the date does not parse, control falls through to the
                // final UtcNow return; the /etc fallback is reached only on an exception.
                if (match.Success && DateTime.TryParse(match.Groups[1].Value, out DateTime filesystemCreationDate))
                {
                    return filesystemCreationDate.ToUniversalTime();
                }
            }
            catch
            {
                // Takes the oldest creation time among files directly in /etc, or the current time
                // when /etc has no files.
                return Directory.GetFiles("/etc")
                    .Select(f => new FileInfo(f))
                    .OrderBy(f => f.CreationTime)
                    .FirstOrDefault()?.CreationTimeUtc ?? DateTimeOffset.UtcNow;
            }
        }

        // Reached when dumpe2fs ran but gave no parsable creation date.
        return DateTimeOffset.UtcNow;
    }

    private TimeSpan GetUptimeFromProc()
    {
        // The first number in /proc/uptime is seconds since boot. The invariant culture keeps the
        // decimal point fixed, so "3600.50" becomes one hour and half a second.
        string[] uptimeParts = File.ReadAllText("/proc/uptime").Split(' ');
        double uptimeSeconds = double.Parse(uptimeParts[0], CultureInfo.InvariantCulture);

        return TimeSpan.FromSeconds(uptimeSeconds);
    }

    /// <summary>
    /// Runs the command directly without a shell and waits for it to exit. The whole stdout is then
    /// parsed with the current culture. It throws on a parse failure so that callers' catch blocks
    /// pick their fallback.
    /// </summary>
    private static DateTimeOffset GetDate(string command, string args)
    {
        using Process process = new();
        process.StartInfo = new ProcessStartInfo()
        {
            FileName = command,
            Arguments = args,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        process.Start();
        process.WaitForExit();

        string result = process.StandardOutput.ReadToEnd();
        if (DateTime.TryParse(result, out DateTime installDate))
        {
            // ToUniversalTime treats the parsed value, which has no kind, as local time.
            return installDate.ToUniversalTime();
        }

        throw new Exception($"Failed to parse [{result}] OS installation date.");
    }

    private static long GetTotalVirtualMemory()
    {
        // Virtual memory here means swap. The kB figure from SwapTotal is converted to MB, and the
        // result is 0 when the file or line is missing.
        return GetBytesFromLine(TryReadLinesFromFile("/proc/meminfo"), "SwapTotal:");
    }

    private static long GetFreeVirtualMemory()
    {
        // Same as the total, but from the SwapFree line.
        return GetBytesFromLine(TryReadLinesFromFile("/proc/meminfo"), "SwapFree:");
    }

    private static List<CpuInfo> GetCpuInfo()
    {
        // An unreadable file yields an empty array, and so an empty result list.
        string[] cpuStats = TryReadLinesFromFile("/proc/cpuinfo");
        Regex processorRegex = new(@"^processor\s+:\s+(\d+)"); // Строка 'processor        : 11'
        Regex modelNameRegex = new(@"^model name\s+:\s+(.+)"); // Строка 'model name      : 12th Gen Intel(R) Core(TM) i5-12600H'
        Regex physicalIdRegex = new(@"^physical id\s+:\s+(\d+)"); // Строка 'physical id     : 0'

        // absLogicalProcessor is the entry being filled, because the lines after a processor line
        // describe that logical CPU.
        List<Processor> absLogicalProcessors = new();
        Processor? absLogicalProcessor = null;
        foreach (string s in cpuStats)
        {
            Match match = processorRegex.Match(s);
            // Each processor line starts a new entry. "processor : 3" gives the ProcessorId
            // "cpu3", which matches the row label of that CPU in /proc/stat.
            if (match.Success && match.Groups.Count > 1)
            {
                absLogicalProcessor = new Processor();
                if (uint.TryParse(match.Groups[1].Value, out uint logicalProcessorIndex))
                {
                    absLogicalProcessor.ProcessorId = $"cpu{logicalProcessorIndex}";
                    absLogicalProcessors.Add(absLogicalProcessor);
                }

                continue;
            }

            // Skips lines that appear before the first processor line.
            if (absLogicalProcessor == null)
            {
                continue;
            }

            match = modelNameRegex.Match(s);
            if (match.Success && match.Groups.Count > 1)
            {
                absLogicalProcessor.ModelName = match.Groups[1].Value.Trim();
                continue;
            }

            match = physicalIdRegex.Match(s);
            // Without a physical id line, PhysicalId stays 0, so all logical processors fall into
            // one group.
            if (match.Success && match.Groups.Count > 1 && uint.TryParse(match.Groups[1].Value, out uint processorIndex))
            {
                absLogicalProcessor.PhysicalId = processorIndex;
            }
        }

        // A single aggregate percentage is taken here and assigned to every physical CPU entry.
        int cpuUsage = GetCpuUsage(absLogicalProcessors);
        List<CpuInfo> cpuInfoList = new();
        // Yields one CpuInfo per physical package, described by its first logical processor: 12
        // logical CPUs all with physical id 0 give one entry.
        IEnumerable<IGrouping<uint, Processor>> groupedByPhysicalProcessor = absLogicalProcessors.GroupBy(p => p.PhysicalId);
        foreach (IGrouping<uint, Processor> processorGroup in groupedByPhysicalProcessor)
        {
            Processor processor = processorGroup.First();
            CpuInfo cpuInfo = new()
            {
                Description = processor.ModelName,
                TotalUsage = cpuUsage
            };

            cpuInfoList.Add(cpuInfo);
        }

        return cpuInfoList;
    }

    /// <summary>
    /// Returns the percentage from the first /proc/stat line, which holds the aggregate counters,
    /// or 0 if either read is empty. Per-processor values are stored on the Processor objects.
    /// </summary>
    private static int GetCpuUsage(List<Processor> processorList, int millisecondsDelayBetweenTwoMeasurements = 200)
    {
        string[] cpuStatLast = TryReadLinesFromFile("/proc/stat");
        // Blocks the calling thread for the sampling interval.
        Task.Delay(millisecondsDelayBetweenTwoMeasurements).Wait();
        string[] cpuStatNow = TryReadLinesFromFile("/proc/stat");
        int totalCpuPercentage = 0;

        if (cpuStatLast.Length != 0 && cpuStatNow.Length != 0)
        {
            totalCpuPercentage = GetCpuPercentage(cpuStatLast[0], cpuStatNow[0]);
            foreach (Processor processor in processorList)
            {
                string? currentCpuLoadString = cpuStatNow.FirstOrDefault(s => s.StartsWith(processor.ProcessorId));
                string? lastCpuLoadString = cpuStatLast.FirstOrDefault(s => s.StartsWith(processor.ProcessorId));
                if (string.IsNullOrEmpty(currentCpuLoadString) || string.IsNullOrEmpty(lastCpuLoadString))
                {
                    continue;
                }

                processor.PercentProcessorTime = GetCpuPercentage(lastCpuLoadString, currentCpuLoadString);
            }
        }

        return totalCpuPercentage;
    }

    /// <summary>
    /// Sums all counters after the label in both samples and takes the difference, along with the
    /// change in the idle counter at field index 3. Busy percent is 100 times (total minus idle)
    /// divided by total. Totals of 1000 and then 1200 with idle of 800 and then 850 give
    /// 100*150/200 = 75. Tokens that are not numbers are skipped.
    /// </summary>
    private static int GetCpuPercentage(string cpuStatLast, string cpuStatNow)
    {
        List<string> cpuStat1 = cpuStatNow.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        // Drops the leading cpu label so only the numeric counters remain.
        cpuStat1.RemoveAt(0);
        List<string> cpuStat2 = cpuStatLast.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        cpuStat2.RemoveAt(0);

        const int idleTimeIndex = 3;
        ulong cpuTotalUsageTime = 0;
        foreach (string value in cpuStat1)
        {
            if (ulong.TryParse(value, out ulong parsedValue))
            {
                cpuTotalUsageTime += parsedValue;
            }
        }

        ulong cpuTotalUsageTimeLast = 0;
        foreach (string value in cpuStat2)
        {
            if (ulong.TryParse(value, out ulong parsedValue))
            {
                cpuTotalUsageTimeLast += parsedValue;
            }
        }

        ulong cpuDeltaBetween1And2 = cpuTotalUsageTime - cpuTotalUsageTimeLast;

        // Identical samples give a zero delta; returning 0 avoids dividing by zero.
        if (cpuDeltaBetween1And2 == 0)
        {
            return 0;
        }

        ulong totalIdleTime = 0;
        // If the idle field is absent from either sample, the whole delta counts as busy.
        if (cpuStat1.Count > idleTimeIndex && cpuStat2.Count > idleTimeIndex)
        {
            if (ulong.TryParse(cpuStat1[idleTimeIndex], out ulong val1) && ulong.TryParse(cpuStat2[idleTimeIndex], out ulong val2))
            {
                totalIdleTime = val1 - val2;
            }
        }

        ulong totalCpuUsageTime = cpuDeltaBetween1And2 - totalIdleTime;
        // Integer division truncates, so 75.9 percent is reported as 75.
        return (int)(100 * totalCpuUsageTime / cpuDeltaBetween1And2);
    }

    /// <summary>
    /// A mutable holder for one logical processor, filled line by line while /proc/cpuinfo is
    /// parsed.
    /// </summary>
    private class Processor
    {
        public uint PhysicalId;
        public int PercentProcessorTime;
        public string ProcessorId = string.Empty;
        public string ModelName = string.Empty;
    }
}
