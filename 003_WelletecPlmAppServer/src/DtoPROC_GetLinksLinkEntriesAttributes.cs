/*
 * Holds the fields of DtoPROC_GetLinkEntriesAttributes with an extra leading link id, so each
 * attribute value also carries the link of its entry.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinksLinkEntriesAttributes
    {
        [Column]
        public int _ID_LINK { get; set; }
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public string _VALUE { get; set; }
        [Column]
        public string _ID_UNIT { get; set; }
        [Column]
        public bool _SYSTEM { get; set; }
    }
}
