/*
 * Collects Linux host metrics by running system commands and parsing /proc files. The constructor
 * fixes the boot time and the OS install date once, each through a chain of fallbacks, while swap
 * figures and CPU data are read again on every property access. CPU info parses /proc/cpuinfo into
 * one record per logical processor, samples /proc/stat twice about 200 ms apart to get an overall
 * busy percentage, and returns one entry per physical package carrying that same total. Tolerant
 * file reading and kB parsing come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    public sealed class LinuxSystemInfoProvider : SystemInfoProviderBase
    {
        /// <summary>
        /// Both values are computed here, once, so constructing the provider starts external
        /// processes and blocks until they exit.
        /// </summary>
        public LinuxSystemInfoProvider()
        {
            StartTime = GetStartTime();
            OSInstallDate = GetOSInstallDate();
        }

        public override DateTimeOffset StartTime { get; }
        
        public override DateTimeOffset OSInstallDate { get; }

        /// <summary>
        /// Reads the SwapTotal line of /proc/meminfo on every get and converts it to MB; it yields
        /// 0 if the file or the line is missing.
        /// </summary>
        public override long TotalVirtualMemory => GetTotalVirtualMemory();

        public override long FreeVirtualMemory => GetFreeVirtualMemory();

        /// <summary>
        /// Every get blocks for the sampling delay inside GetCpuUsage and reads /proc/cpuinfo and
        /// /proc/stat again.
        /// </summary>
        public override List<CpuInfo> CpuInfo => GetCpuInfo();

        /// <summary>
        /// Get the server actual uptime (e.g. when it was last restarted)
        /// </summary>
        /// <returns></returns>
        private DateTimeOffset GetStartTime()
        {
            try
            {
                // uptime -s prints the boot moment as a date-time; when the command cannot start
                // or its output does not parse, GetDate throws and the catch below takes over.
                return GetDate("uptime", "-s");
            }
            catch
            {
                // Not everyone has that installed; but we have a fail-safe
                return DateTimeOffset.UtcNow - GetUptimeFromProc();
            }
        }

        /// <summary>
        /// Gets filesystem install date rather than machine, because that is harder to infer
        /// </summary>
        /// <returns></returns>
        private DateTimeOffset GetOSInstallDate()
        {
            // Closest thing to actual OS date reliably in Linux
            try
            {
                // stat with %w prints the birth time of the root filesystem; if the process fails
                // or its output does not parse, GetDate throws and the dumpe2fs route is tried
                // instead.
                return GetDate("stat", "-c %w /");
            }
            catch
            {
                try
                {
                    using (var process = new Process())
                    {
                        // Goes through /bin/sh so that the command substitution can find the
                        // device mounted at / and pass it to dumpe2fs, which prints the superblock
                        // header.
                        process.StartInfo = new ProcessStartInfo
                        {
                            FileName = "/bin/sh",
                            Arguments = "-c \"dumpe2fs -h $(df --output=source / | tail -n1)\"",
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        };
                        process.Start();
                        process.WaitForExit();
                        // Captures the text after "Filesystem created:" up to the end of that
                        // line.
                        var match = Regex.Match(process.StandardOutput.ReadToEnd(),
                            @"Filesystem created:\s*(.+)");
                        // A missing match or an unparsable date leaves the using block normally,
                        // so control reaches the final UtcNow return rather than the catch below.
                        if (match.Success && DateTime.TryParse(match.Groups[1].Value, out var fsCreated))
                        {
                            return fsCreated.ToUniversalTime();
                        }
                    }
                }
                catch
                {
                    // Last fallback, used only when the dumpe2fs step throws: the creation time of
                    // the earliest-created file directly inside /etc, or the current time if /etc
                    // holds no files.
                    var oldestFile = new DirectoryInfo(@"/etc").GetFiles()
                        .OrderBy(f => f.CreationTime).FirstOrDefault();
                    return oldestFile != null ? oldestFile.CreationTimeUtc : DateTimeOffset.UtcNow;
                }
            }

            // Reached when dumpe2fs ran without throwing but printed no creation date that could
            // be parsed.
            return DateTimeOffset.UtcNow;
        }

        private TimeSpan GetUptimeFromProc()
        {
            // The first space-separated field of /proc/uptime is seconds since boot; for example
            // "12345.67 ..." gives 12345.67 s, and the invariant culture keeps the dot as the
            // decimal separator.
            return TimeSpan.FromSeconds(double.Parse(File.ReadAllText("/proc/uptime").Split(' ')[0],
                CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs the command directly, without a shell, waits for it, then parses the whole of its
        /// standard output as a date and converts it to UTC; any output that does not parse throws,
        /// which is how both callers choose their fallback.
        /// </summary>
        private static DateTimeOffset GetDate(string command, string args)
        {
            using (var process = new Process())
            {
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = command,
                    Arguments = args,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                process.Start();
                process.WaitForExit();
                var result = process.StandardOutput.ReadToEnd();
                if (DateTime.TryParse(result, out var date))
                {
                    return date.ToUniversalTime();
                }

                throw new Exception($"Failed to parse [{result}] OS installation date.");
            }
        }

        /// <summary>
        /// Trace: a line "SwapTotal:  2097148 kB" becomes 2097148, and the kB-to-MB helper divides
        /// by 1024, giving 2047 MB.
        /// </summary>
        private static long GetTotalVirtualMemory() =>
            GetBytesFromLine(TryReadLinesFromFile("/proc/meminfo"), "SwapTotal:");

        private static long GetFreeVirtualMemory() =>
            GetBytesFromLine(TryReadLinesFromFile("/proc/meminfo"), "SwapFree:");

        /// <summary>
        /// One logical processor as read from /proc/cpuinfo; ProcessorId has the "cpuN" form used
        /// to find its row in /proc/stat, and PercentProcessorTime is filled in by GetCpuUsage.
        /// </summary>
        private class Processor
        {
            public string ProcessorId = string.Empty;

            public string ModelName = string.Empty;

            public uint PhysicalId;

            public int PercentProcessorTime;
        }

        /// <summary>
        /// Walks /proc/cpuinfo line by line, building one record per logical processor, then
        /// measures usage and collapses the records by physical id; an unreadable file gives an
        /// empty list.
        /// </summary>
        private static List<CpuInfo> GetCpuInfo()
        {
            var cpuInfoStrings = TryReadLinesFromFile("/proc/cpuinfo");
            Regex processorRegex = new Regex(@"^processor\s+:\s+(\d+)");
            Regex modelNameRegex = new Regex(@"^model name\s+:\s+(.+)");
            Regex physicalIdRegex = new Regex(@"^physical id\s+:\s+(\d+)");
            var processorList = new List<Processor>();

            Processor processor = null;
            foreach (var cpuInfoString in cpuInfoStrings)
            {
                // A "processor : N" line starts a new record; every following line belongs to that
                // record until the next such line.
                var matchResult = processorRegex.Match(cpuInfoString);
                if (matchResult.Success && matchResult.Groups.Count > 1)
                {
                    processor = new Processor();

                    // A record whose number does not parse is not added to the list, yet it still
                    // receives the model name and physical id lines that follow it.
                    if (uint.TryParse(matchResult.Groups[1].Value, out var procNumber))
                    {
                        processor.ProcessorId = $"cpu{procNumber}";
                        processorList.Add(processor);
                    }
                }
                else if (processor != null)
                {
                    // Lines before the first processor line are skipped, because processor is
                    // still null there.
                    matchResult = modelNameRegex.Match(cpuInfoString);
                    if (matchResult.Success && matchResult.Groups.Count > 1)
                    {
                        processor.ModelName = matchResult.Groups[1].Value.Trim();
                    }
                    else
                    {
                        matchResult = physicalIdRegex.Match(cpuInfoString);
                        if (matchResult.Success && matchResult.Groups.Count > 1)
                        {
                            if (uint.TryParse(matchResult.Groups[1].Value, out var physicalId))
                            {
                                processor.PhysicalId = physicalId;
                            }
                        }
                    }
                }
            }

            // Calculate total usage
            int totalUsage = GetCpuUsage(processorList);

            // Return the cpu usage by processors
            var cpuInfoList = new List<CpuInfo>();
            // Groups logical processors by physical id, so a machine with two sockets yields two
            // entries; each entry takes the model name of its first logical processor and the
            // machine-wide total, not a per-socket figure.
            foreach (var processorGroup in processorList.GroupBy(p => p.PhysicalId))
            {
                var firstProcessor = processorGroup.First();
                var currentCpuInfo = new CpuInfo
                {
                    Description = firstProcessor.ModelName,
                    TotalUsage = totalUsage
                };
                cpuInfoList.Add(currentCpuInfo);
            }

            return cpuInfoList;
        }

        private static int GetCpuUsage(List<Processor> processorList,
            int millisecondsDelayBetweenTwoMeasurements = 200)
        {
            // /proc/stat counters are cumulative since boot, so two readings with a pause between
            // them are needed; only their difference gives current usage.
            string[] cpuStatFirst = TryReadLinesFromFile("/proc/stat");

            // Blocks the calling thread for the whole delay, 200 ms by default.
            Task.Delay(millisecondsDelayBetweenTwoMeasurements).Wait();

            string[] cpuStatSecond = TryReadLinesFromFile("/proc/stat");

            var total = 0;
            // If either reading came back empty, the total stays 0 and no per-processor value is
            // set.
            if (cpuStatFirst.Length > 0 && cpuStatSecond.Length > 0)
            {
                //The first line contains total cpu usage
                total = GetCpuPercentage(cpuStatFirst[0], cpuStatSecond[0]);
                foreach (var processor in processorList)
                {
                    // StartsWith("cpu1") would also match "cpu10"; FirstOrDefault gets the right
                    // row because /proc/stat lists the cpuN rows in ascending order.
                    var cpuStatFirstString =
                        cpuStatFirst.FirstOrDefault(s => s.StartsWith(processor.ProcessorId));
                    var cpuStatSecondString =
                        cpuStatSecond.FirstOrDefault(s => s.StartsWith(processor.ProcessorId));

                    if (!string.IsNullOrEmpty(cpuStatFirstString)
                        && !string.IsNullOrEmpty(cpuStatSecondString))
                    {
                        processor.PercentProcessorTime =
                            GetCpuPercentage(cpuStatFirstString, cpuStatSecondString);
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Расчет использования процессора в процентах. 
        /// http://www.linuxhowtos.org/System/procstat.htm
        /// </summary>
        private static int GetCpuPercentage(string cpuStatLast, string cpuStatNow)
        {
            // values1 comes from the newer reading and values2 from the older one; dropping the
            // first token leaves only the numeric counters.
            var values1 = cpuStatNow.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
            values1.RemoveAt(0); //Remove cpuProcessorNumber

            var values2 = cpuStatLast.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
            values2.RemoveAt(0); //Remove cpuProcessorNumber

            ulong jiffyTotal1 = 0;
            foreach (var value1 in values1)
            {
                if (ulong.TryParse(value1, out var jiffy))
                {
                    jiffyTotal1 += jiffy;
                }
            }

            ulong jiffyTotal2 = 0;
            foreach (var value2 in values2)
            {
                if (ulong.TryParse(value2, out var jiffy))
                {
                    jiffyTotal2 += jiffy;
                }
            }

            var difftotal = jiffyTotal1 - jiffyTotal2;
            if (difftotal == 0)
            {
                return 0;
            }

            ulong diffIdle = 0;
            // Index 3 after the label is removed is the idle counter (user, nice, system, idle,
            // ...); other counters such as iowait are counted as busy time.
            if (values1.Count > 3 && values2.Count > 3
                                  && ulong.TryParse(values1[3], out var idle1)
                                  && ulong.TryParse(values2[3], out var idle2))
            {
                diffIdle = idle1 - idle2;
            }

            var usage = difftotal - diffIdle;
            // Example: older "cpu 100 0 50 800", newer "cpu 130 0 60 810"; totals are 950 and
            // 1000, so difftotal is 50, diffIdle is 10, usage is 40, and 100 * 40 / 50 returns 80.
            return (int) ((100 * usage) / difftotal);
        }
    }
}
