/*
 * Holds values tagged for the shared mapping layer: index and link id are plain ints, while the
 * entry id, error code and both GUIDs are nullable and tagged ColumnNullable.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_AddLinkEntries2
    {
        [Column]
        public int _INDEX { get; set; }
        [Column]
        public int _ID_LINK { get; set; }
        [ColumnNullable]
        public int? _ID_LINKENTRY { get; set; }
        [ColumnNullable]
        public int? _ERRCODE { get; set; }
        [Column]
        public string _ERRMSG { get; set; }
        [ColumnNullable]
        public Guid? _LINKENTRY_GUID { get; set; }
        [ColumnNullable]
        public Guid? _FAMILY_KEY { get; set; }
    }
}
