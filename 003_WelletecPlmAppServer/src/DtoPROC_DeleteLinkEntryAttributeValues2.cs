/*
 * Holds an entry attribute identified by index, entry id and attribute name, with a nullable int?
 * error code and a message string.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_DeleteLinkEntryAttributeValues2
    {
        [Column]
        public int _INDEX { get; set; }
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public string _ATTR_NAME { get; set; }
        [ColumnNullable]
        public int? _ERRCODE { get; set; }
        [Column]
        public string _ERRMSG { get; set; }
    }
}
