/*
 * Holds a single Column-tagged int, uid, defaulting to 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetCurrentUID
    {
        [Column]
        public int        uid { get; set; }
    }
}
