/*
 * Holds one result of adding link entries. _INDEX and _ID_LINK are plain ints, while only
 * _ID_LINKENTRY and _ERRCODE are int? and can be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_AddLinkEntries2
    {
        [ColumnAttribute]
        public int _INDEX { get; set; }
        [ColumnAttribute]
        public int _ID_LINK { get; set; }
        [ColumnNullableAttribute]
        public int? _ID_LINKENTRY { get; set; }
        [ColumnNullableAttribute]
        public int? _ERRCODE { get; set; }
        [ColumnAttribute]
        public string _ERRMSG { get; set; }
    }
}
