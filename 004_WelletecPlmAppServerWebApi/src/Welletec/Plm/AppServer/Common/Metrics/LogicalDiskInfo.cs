/*
 * Plain data carrier for one fixed drive: name, volume label, and free and total size in MB.
 */
namespace Welletec.Plm.AppServer.Common.Metrics
{
    public class LogicalDiskInfo
    {
        public string Caption { get; set; }

        public string Label { get; set; }

        public long FreeSpace { get; set; }

        public long TotalSize { get; set; }
    }
}
