/*
 * Holds one result of a batch delete of link entries, carried by _INDEX and _ID_LINKENTRY. Only
 * _ERRCODE is marked ColumnNullableAttribute and can be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_DeleteLinkEntries2
    {
        [ColumnAttribute]
        public int _INDEX { get; set; }
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnNullableAttribute]
        public int? _ERRCODE { get; set; }
        [ColumnAttribute]
        public string _ERRMSG { get; set; }
    }
}
