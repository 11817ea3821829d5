/*
 * Holds one entry of a link: its link and entry ids, kind, Guid, family key, CAD key and
 * placement, and a quantity range.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinksEntries
    {
        [ColumnAttribute]
        public int _ID_LINK { get; set; }
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public int _KIND { get; set; }
        [ColumnAttribute]
        public Guid _GUID { get; set; }
        [ColumnAttribute]
        public Guid _FAMILY_KEY { get; set; }
        [ColumnAttribute]
        public string _CAD_KEY { get; set; }
        [ColumnAttribute]
        public string _CAD_PLACEMENT { get; set; }
        /// <summary>
        /// The quantity bounds are double, so fractional amounts such as 0.5 fit.
        /// </summary>
        [ColumnAttribute]
        public double _MIN_QUANTITY { get; set; }
        [ColumnAttribute]
        public double _MAX_QUANTITY { get; set; }
    }
}
