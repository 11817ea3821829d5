/*
 * Holds one entry id with an integer error code and a message string, none of them nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_DeleteLinkEntries
    {
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public int _ERROR_CODE { get; set; }
        [Column]
        public string _ERROR_MESSAGE { get; set; }
    }
}
