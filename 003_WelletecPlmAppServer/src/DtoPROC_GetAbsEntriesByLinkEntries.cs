/*
 * Holds a link entry id followed by the same fields as DtoPROC_GetAbsEntriesByVersions: entry id,
 * GUID, version id, family key, optional source, borrow key and two Int16 values.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetAbsEntriesByLinkEntries
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public int _ID_ABSENTRY { get; set; }
        [Column]
        public Guid _GUID { get; set; }
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public Guid _ABSFAMILY_KEY { get; set; }
        [ColumnNullable]
        public Guid? _SOURCE { get; set; }
        [Column]
        public Guid _BORROW_KEY { get; set; }
        /// <summary>
        /// An Int16 rather than a bool; its neighbour _BORROW_MARK has the same type but is
        /// nullable under ColumnNullable.
        /// </summary>
        [Column]
        public Int16 _IS_VALID_SOURCE { get; set; }
        [ColumnNullable]
        public Int16? _BORROW_MARK { get; set; }
    }
}
