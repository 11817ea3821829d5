/*
 * Holds a note id and its text string, both required.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetCommentByGuid
    {
        [Column]
        public int _ID_NOTE { get; set; }
        [Column]
        public string _TEXT { get; set; }
    }
}
