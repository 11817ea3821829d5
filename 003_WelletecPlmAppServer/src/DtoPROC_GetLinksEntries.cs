/*
 * Holds one entry of a link: link and entry ids, integer kind, GUID and family key, CAD key,
 * placement and representation strings, quantity bounds, and measure and unit strings.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinksEntries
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
        /// <summary>
        /// A plain double under Column, unlike the Double? bounds in DtoPROC_CreateLinkEntries, so
        /// this property cannot hold null.
        /// </summary>
        [Column]
        public double _MIN_QUANTITY { get; set; }
        [Column]
        public double _MAX_QUANTITY { get; set; }
        [Column]
        public string _ID_MEASURE { get; set; }
        [Column]
        public string _ID_UNIT { get; set; }
    }
}
