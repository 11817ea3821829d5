/*
 * Shares the platform-independent parts of system info between the OS-specific providers. Abstract
 * members are left to subclasses, while the OS description, time zone, host name and disks are
 * answered here. Static helpers convert byte counts, unbox WMI-style values and parse
 * /proc/meminfo lines tolerantly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    public abstract class SystemInfoProviderBase: ISystemInfoProvider
    {
        public string OSDescription => RuntimeInformation.OSDescription;

        public string TimeZone => TimeZoneInfo.Local.DisplayName;

        /// <summary>
        /// Resolves "localhost" through DNS on every get, so each read does a lookup and can throw
        /// if resolution fails.
        /// </summary>
        public string HostName => Dns.GetHostEntry("localhost").HostName;

        public abstract DateTimeOffset StartTime { get; }
        
        public abstract DateTimeOffset OSInstallDate { get; }
        
        public List<LogicalDiskInfo> LogicalDisks => GetLogicalDisks();

        public abstract long TotalVirtualMemory { get; }

        public abstract long FreeVirtualMemory { get; }

        public abstract List<CpuInfo> CpuInfo { get; }

        protected static long ConvertBToMB(long bytesQuantity)
        {
            return bytesQuantity / 1024 / 1024;
        }

        /// <summary>
        /// The input is in kB, so one division by 1024 gives MB, truncated; 2097148 kB gives 2047.
        /// </summary>
        protected static long ConvertKBToMB(UInt64 bytesQuantity)
        {
            return (long) bytesQuantity / 1024;
        }

        /// <summary>
        /// Returns default(T) for null; any other value is unboxed, which throws
        /// InvalidCastException unless the boxed type is exactly T.
        /// </summary>
        protected static T GetPropertyValue<T>(object obj) where T: struct
        {
            return obj == null ? default : (T) obj;
        }

        protected static string GetPropertyString(object obj)
        {
            return obj as string ?? string.Empty;
        }
        
        /// <summary>
        /// Any read failure, such as a missing file or a denied access, gives an empty array, so
        /// callers treat a failure as no data.
        /// </summary>
        protected static string[] TryReadLinesFromFile(string path)
        {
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
        /// Takes the first line that starts with the token and ends in "kB", strips both and parses
        /// the rest as kB; a missing line or an unparsable number gives 0.
        /// </summary>
        protected static long GetBytesFromLine(string[] meminfo, string token)
        {
            var line = meminfo.FirstOrDefault(line => line.StartsWith(token)
                                                      && line.EndsWith("kB"));
            if (line == null)
            {
                return 0;
            }

            if (UInt64.TryParse(line.Replace(token, string.Empty).Replace("kB", string.Empty).Trim(), out var value))
            {
                return ConvertKBToMB(value);
            }

            return 0;
        }

        /// <summary>
        /// Only fixed drives that are ready are listed; sizes are converted to MB with truncation,
        /// so 5368709120 bytes becomes 5120.
        /// </summary>
        protected static List<LogicalDiskInfo> GetLogicalDisks()
        {
            return DriveInfo.GetDrives()
                .Where(d => d.DriveType == DriveType.Fixed && d.IsReady)
                .Select(d => new LogicalDiskInfo
                {
                    Caption = d.Name,
                    Label = d.VolumeLabel,
                    FreeSpace = ConvertBToMB(d.TotalFreeSpace),
                    TotalSize = ConvertBToMB(d.TotalSize)
                })
                .ToList();
        }
    }
}
