/*
 * Plain data carrier pairing a processor description with a usage percentage.
 */
namespace Welletec.Plm.AppServer.Common.Metrics
{
    public class CpuInfo
    {
        public string Description { get; set; }

        public int TotalUsage { get; set; }
    }
}
