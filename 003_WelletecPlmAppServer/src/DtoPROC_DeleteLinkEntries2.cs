/*
 * Holds an index and entry id with an error code typed int? under ColumnNullable, so an absent
 * code stays null rather than becoming 0.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_DeleteLinkEntries2
    {
        [Column]
        public int _INDEX { get; set; }
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [ColumnNullable]
        public int? _ERRCODE { get; set; }
        [Column]
        public string _ERRMSG { get; set; }
    }
}
