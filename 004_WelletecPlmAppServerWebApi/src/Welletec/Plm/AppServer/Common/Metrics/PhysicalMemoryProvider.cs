using System.Diagnostics;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    public class PhysicalMemoryProvider : IPhysicalMemoryProvider
    {
        /// <summary>
        /// Количество байт в 1 мегабайте
        /// </summary>
        private const long MbDivider = 1048576L;

        /// <summary>
        /// Выделенная физическая память
        /// </summary>
        public long TotalMemory => System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / MbDivider;

        /// <summary>
        /// Используемая память
        /// </summary>
        public long MemoryUsed => System.GC.GetGCMemoryInfo().MemoryLoadBytes / MbDivider;

        /// <summary>
        /// Количество памяти, выделенной процессу. 
        /// PrivateMemorySize64 - указывает количество байт, которые запущенный процесс выделил 
        /// конкретно для себя и не может быть использован каким-либо другим процессом . 
        /// </summary>
        public long MemoryAllocatedByProcess => Process.GetCurrentProcess().PrivateMemorySize64 / MbDivider;
    }
}
