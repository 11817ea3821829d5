/*
 * Holds a single long, _SIZE, so totals above int range fit.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_SpaceUsed
    {
        [Column]
        public long   _SIZE { get; set; }
    }
}
