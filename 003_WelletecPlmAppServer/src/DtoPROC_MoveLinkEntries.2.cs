/*
 * Holds one result of moving link entries, with the same three members and types as
 * DtoPROC_DeleteLinkEntries.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_MoveLinkEntries
    {
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public int _ERROR_CODE { get; set; }
        [ColumnAttribute]
        public string _ERROR_MESSAGE { get; set; }
    }
}
