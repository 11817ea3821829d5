/*
 * Reads memory and CPU figures for the machine and the memory of one named process. Each
 * machine-wide method picks a Windows or Linux helper at run time, starts an external command
 * (wmic or a bash pipeline), waits for it to exit and parses its standard output. A helper throws
 * if parsing fails, and any other OS gets NotSupportedException. Memory comes back in whole
 * megabytes, rounded down, and CPU as a percentage.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace LoadTracker.Services;

public class SystemInfoService : ISystemInfoService
{
    /// <summary>
    /// Only the first process returned for the name counts. Working-set bytes are divided by
    /// 1,048,576, e.g. 524,288,000 becomes 500.
    /// </summary>
    public long GetProcessMemorySizeInMB(string processName)
    {
        var process = Process.GetProcessesByName(processName).FirstOrDefault();
        if (process == null)
            throw new Exception($"Процесс [{processName}] не найден");
        return process.WorkingSet64 / (1024 * 1024);
    }

    public long GetAvailableMemoryInMB()
    {
        // wmic /value prints "FreePhysicalMemory=N" in kilobytes between blank lines, and Trim
        // drops those lines. The part after '=' is parsed, e.g. 8,388,608 KB becomes 8192 MB;
        // output without '=' throws on the index.
        long ResultFromWindows()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "wmic",
                Arguments = "OS get FreePhysicalMemory /value",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var output = proc.StandardOutput.ReadToEnd();

            var value = output.Trim().Split('=')[1];
            if (long.TryParse(value, out var freePhysicalMemoryKB))
            {
                long availableMemoryInMB = freePhysicalMemoryKB / 1024; // Перевод в МБ
                return availableMemoryInMB;
            }
            throw new Exception($"Failed to parse [{value}] available memory in MB.");
        }

        // Takes the last column of the Mem row of free -m, already in megabytes. long.TryParse
        // accepts the trailing newline of the command output.
        long ResultFromLinux()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "bash",
                Arguments = "-c \"free -m | grep Mem | awk '{print $NF}'\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var output = proc.StandardOutput.ReadToEnd();

            // Empty or non-numeric output, e.g. when free or bash is missing, ends in the
            // exception below.
            if (long.TryParse(output, out var memoryInMB))
            {
                return memoryInMB;
            }
            throw new Exception($"Failed to parse [{output}] available memory in MB.");
        }

        // Windows is checked first; any OS other than Windows or Linux throws.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return ResultFromWindows();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            return ResultFromLinux();

        throw new NotSupportedException("Unsupported operating system.");
    }

    public long GetTotalMemoryInMB()
    {
        // TotalPhysicalMemory is in bytes, e.g. 17,179,869,184 / 1024 / 1024 = 16384 MB.
        long ResultFromWindows()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "wmic",
                Arguments = "computersystem get TotalPhysicalMemory /value",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var output = proc.StandardOutput.ReadToEnd();

            var value = output.Trim().Split('=')[1];
            if (long.TryParse(value, out var totalPhysicalMemoryBytes))
            {
                long totalMemoryMB = totalPhysicalMemoryBytes / 1024 / 1024; // Перевод в МБ
                return totalMemoryMB;
            }
            throw new Exception($"Failed to parse [{value}] total memory in MB.");
        }

        // The $2 field is the total column of the Mem row, in megabytes because of -m.
        long ResultFromLinux()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "bash",
                Arguments = "-c \"free -m | grep Mem | awk '{print $2}'\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var output = proc.StandardOutput.ReadToEnd();

            if (long.TryParse(output, out var memoryInMB))
            {
                return memoryInMB;
            }
            throw new Exception($"Failed to parse [{output}] total memory in MB.");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return ResultFromWindows();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            return ResultFromLinux();

        throw new NotSupportedException("Unsupported operating system.");
    }

    public float GetCpuUsagePercent()
    {
        // Matches every LoadPercentage entry wmic reports and returns their mean. MathF.Round
        // rounds halves to even, e.g. 30 and 45 give 37.5, which becomes 38.
        static float ResultFromWindows()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "wmic",
                Arguments = "cpu get loadpercentage /value",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var cpuLoad = 0f;
            var cpuCount = 0;
            var output = proc.StandardOutput.ReadToEnd();

            const string pattern = @"LoadPercentage=(\d+)";
            var matches = Regex.Matches(output, pattern, RegexOptions.IgnoreCase);

            foreach (Match match in matches)
            {
                if (int.TryParse(match.Groups[1].Value, out var loadPercentage))
                {
                    cpuLoad += loadPercentage;
                    cpuCount++;
                }
            }
            if (cpuCount > 0)
                return MathF.Round(cpuLoad / cpuCount);
            // Reached when no entry matched, e.g. on empty output.
            throw new Exception($"Failed to parse [{output}] CPU usage percent.");
        }

        // Uses the aggregate cpu line of /proc/stat. Idle ($5) times 100 over the sum of fields $2
        // to $10 gives the idle share, and 100 minus that gives the busy share, e.g. idle 800 of
        // 1000 gives 80, then 20. The counters accumulate since boot, so the figure is the average
        // busy share since boot.
        static float ResultFromLinux()
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = "bash",
                Arguments = "-c \"cat /proc/stat | grep cpu | head -n 1 | awk -N \'{print ($5*100)/($2+$3+$4+$5+$6+$7+$8+$9+$10)}\'| awk -N '{print 100-$1}'\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var proc = process;

            proc.Start();
            proc.WaitForExit();
            var output = proc.StandardOutput.ReadToEnd();

            // Throws when the pipeline prints nothing parseable, e.g. if bash or /proc/stat is
            // unavailable.
            if (float.TryParse(output, out var cpuUsagePercent))
            {
                return cpuUsagePercent;
            }
            throw new Exception($"Failed to parse [{output}] CPU usage percent.");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return ResultFromWindows();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            return ResultFromLinux();

        throw new NotSupportedException("Unsupported operating system.");
    }
}
