/*
 * Holds a name and an int order as [Column]-tagged auto-properties with no logic, the same shape
 * as the sort-types holder.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetSortTree
    {
        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Order.
        /// </summary>
        [Column]
        public int _ORDER { get; set; }
    }
}
