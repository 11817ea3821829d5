/*
 * Holds a single Column-tagged string, stNetDir, which may be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFANetDir
    {
        [Column]
        public string     stNetDir { get; set; }
    }
}
