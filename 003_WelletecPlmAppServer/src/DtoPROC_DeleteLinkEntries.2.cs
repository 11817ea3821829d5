/*
 * Holds one result of deleting link entries, with a non-nullable int error code and a message. It
 * is shaped exactly like DtoPROC_MoveLinkEntries.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_DeleteLinkEntries
    {
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public int _ERROR_CODE { get; set; }
        [ColumnAttribute]
        public string _ERROR_MESSAGE { get; set; }
    }
}
