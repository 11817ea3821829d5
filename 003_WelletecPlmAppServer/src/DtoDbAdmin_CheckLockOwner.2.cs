/*
 * Holds a single Column-tagged int, _IS_OWNER, rather than a bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_CheckLockOwner
    {
        [Column]
        public int _IS_OWNER { get; set; }
    }
}
