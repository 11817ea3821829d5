/*
 * Holds an entry id with an integer error code and message string, the same shape as
 * DtoPROC_DeleteLinkEntries.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_MoveLinkEntries
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }
}
