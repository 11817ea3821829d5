/*
 * Holds one result of deleting a named attribute value from a link entry. It matches
 * DtoPROC_SetLinkEntryAttributeValues2, and only _ERRCODE is marked ColumnNullableAttribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_DeleteLinkEntryAttributeValues2
    {
        [ColumnAttribute]
        public int _INDEX { get; set; }
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public string _ATTR_NAME { get; set; }
        [ColumnNullableAttribute]
        public int? _ERRCODE { get; set; }
        [ColumnAttribute]
        public string _ERRMSG { get; set; }
    }
}
