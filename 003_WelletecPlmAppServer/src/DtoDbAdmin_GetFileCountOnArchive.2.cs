/*
 * Holds a single Column-tagged int, cnt, defaulting to 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFileCountOnArchive
    {
        [Column]
        public int        cnt { get; set; }
    }
}
