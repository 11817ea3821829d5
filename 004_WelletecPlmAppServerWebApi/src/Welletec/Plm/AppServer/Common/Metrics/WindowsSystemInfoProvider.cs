/*
 * Supplies Windows system info through WMI queries. This part reads processor data: each
 * Win32_Processor instance becomes one CpuInfo with its name and load percentage, queried again on
 * every CpuInfo get. The constructor fills StartTime and OSInstallDate once, and the swap figures
 * are read on each access.
 */
using System;
using System.Collections.Generic;
using System.Management;

using static System.Environment;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    public sealed partial class WindowsSystemInfoProvider : SystemInfoProviderBase
    {
        public WindowsSystemInfoProvider()
        {
            StartTime = GetStartTime();
            OSInstallDate = GetInstallDate();
        }

        public override DateTimeOffset StartTime { get; }
        
        public override DateTimeOffset OSInstallDate { get; }
        
        public override long TotalVirtualMemory => GetTotalVirtualMemory();

        public override long FreeVirtualMemory => GetFreeVirtualMemory();

        public override List<CpuInfo> CpuInfo => GetCpuInfo();

        // WMI: https://docs.microsoft.com/ru-ru/windows-server/administration/windows-commands/wmic
        private static List<CpuInfo> GetCpuInfo()
        {
            // The query asks only for Name and LoadPercentage, so these are the only properties
            // read below; the searcher is disposed after the results are copied into the list.
            using (var searcher = new ManagementObjectSearcher("SELECT Name, LoadPercentage FROM Win32_Processor"))
            {
                var cpuInfoList = new List<CpuInfo>();
                var processorCollectionResult = searcher.Get();
                foreach (var cpu in processorCollectionResult)
                {
                    // A null or non-string Name becomes an empty string; a null LoadPercentage
                    // becomes 0, while a value boxed as any type other than ushort throws.
                    cpuInfoList.Add(new CpuInfo
                    {
                        Description = GetPropertyString(cpu.Properties["Name"].Value),
                        TotalUsage = GetPropertyValue<ushort>(cpu.Properties["LoadPercentage"].Value)
                    });
                }

                return cpuInfoList;
            }
        }
    };
}
