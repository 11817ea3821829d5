/*
 * Holds the same fields as DtoPROC_GetLinksEntries minus the measure and unit strings: link and
 * entry ids, kind, two GUIDs, three strings and two non-nullable double quantity bounds.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinksEntries2
    {
        [Column]
        public int _ID_LINK { get; set; }
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public int _KIND { get; set; }
        [Column]
        public Guid _GUID { get; set; }
        [Column]
        public Guid _FAMILY_KEY { get; set; }
        [Column]
        public string _CAD_KEY { get; set; }
        [Column]
        public string _CAD_PLACEMENT { get; set; }
        [Column]
        public string _BO_REPRESENTATION_KEY { get; set; }
        [Column]
        public double _MIN_QUANTITY { get; set; }
        [Column]
        public double _MAX_QUANTITY { get; set; }
    }
}
