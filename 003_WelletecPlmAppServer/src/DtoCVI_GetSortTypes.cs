/*
 * Holds a name string and an int order, both tagged [Column]; its shape matches the sort-tree
 * holder field for field.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoCVI_GetSortTypes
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
