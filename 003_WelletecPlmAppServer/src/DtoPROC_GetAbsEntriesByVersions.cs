/*
 * Holds an entry id, its GUID, version id and family key, plus an optional source GUID, a borrow
 * key and two Int16 values, of which only _BORROW_MARK is nullable.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetAbsEntriesByVersions
    {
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
        [Column]
        public Int16 _IS_VALID_SOURCE { get; set; }
        [ColumnNullable]
        public Int16? _BORROW_MARK { get; set; }
    }
}
