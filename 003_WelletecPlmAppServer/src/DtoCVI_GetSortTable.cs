/*
 * Holds a name, an int order and a sort order; only _SORTORDER is tagged [ColumnNullable] and
 * typed int?, so it alone can be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetSortTable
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

        /// <summary>
        /// SortOrder.
        /// </summary>
        [ColumnNullable]
        public int? _SORTORDER { get; set; }
    }
}
