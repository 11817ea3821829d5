/*
 * Holds an index and entry id with a nullable error code and a message, the same fields as
 * DtoPROC_DeleteLinkEntries2.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_UpdateLinkEntries2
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
