/*
 * Holds an entry id and two GUIDs with quantity bounds and measure and unit strings; only the two
 * Double? quantity bounds are nullable and tagged ColumnNullable.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_CreateLinkEntries
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public Guid _GUID { get; set; }
        [Column]
        public Guid _FAMILY_KEY { get; set; }
        [ColumnNullable]
        public Double? _MIN_QUANTITY { get; set; }
        [ColumnNullable]
        public Double? _MAX_QUANTITY { get; set; }
        [Column]
        public string _ID_MEASURE { get; set; }
        [Column]
        public string _ID_UNIT { get; set; }
    }
}
