/*
 * Holds four required integers: an incoming entry id, an entry id, a version id and an integer
 * borrow type.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetAbsEntriesBorrows
    {
        [Column]
        public int _ID_ABSENTRY_INCOMING { get; set; }
        [Column]
        public int _ID_ABSENTRY { get; set; }
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public int _BORROW_TYPE { get; set; }
    }
}
