/*
 * Reads the host's boot time, install date and virtual memory sizes from WMI. Each getter sends
 * its own query for one Win32_OperatingSystem property through GetOperatingSystemProperty, then
 * converts the raw value: DMTF date strings through ManagementDateTimeConverter, kilobyte counts
 * through ConvertKBToMB.
 */
using System.Management;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    /// <summary>
    /// The values of WindowsSystemInfoProvider read from WMI Win32_OperatingSystem (memory in MB).
    /// </summary>
    public sealed partial class WindowsSystemInfoProvider
    {
        private static DateTimeOffset GetStartTime() =>
            ManagementDateTimeConverter.ToDateTime(GetPropertyString(GetOperatingSystemProperty("LastBootUpTime")));

        private static DateTimeOffset GetInstallDate() =>
            ManagementDateTimeConverter.ToDateTime(GetPropertyString(GetOperatingSystemProperty("InstallDate")));

        private static long GetTotalVirtualMemory() =>
            ConvertKBToMB(GetPropertyValue<ulong>(GetOperatingSystemProperty("TotalVirtualMemorySize")));

        private static long GetFreeVirtualMemory() =>
            ConvertKBToMB(GetPropertyValue<ulong>(GetOperatingSystemProperty("FreeVirtualMemory")));

        private static object GetOperatingSystemProperty(string name)
        {
            using var searcher = new ManagementObjectSearcher($"SELECT {name} FROM Win32_OperatingSystem");
            foreach (var os in searcher.Get())
            {
                // The first instance the query yields is returned at once; if the query yields
                // none, the method returns null.
                return os.Properties[name].Value;
            }
            return null;
        }
    }
}
