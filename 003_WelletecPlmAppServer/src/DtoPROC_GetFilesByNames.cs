/*
 * Holds a document's id with name, local name, type, product and version strings, plus an integer
 * lock id and change code, all tagged as required columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetFilesByNames
    {
        [Column]
        public int _ID_DOCUMENT { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _LOCALNAME { get; set; }
        [Column]
        public string _TYPE { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
        [Column]
        public string _VERSION { get; set; }
        [Column]
        public int _ID_LOCK { get; set; }
        [Column]
        public int _CHANGE_CODE { get; set; }
    }
}
