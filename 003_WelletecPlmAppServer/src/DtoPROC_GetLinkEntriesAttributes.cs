/*
 * Holds one link entry attribute: entry id, attribute id, name, integer type, value and unit as
 * strings, and a bool system flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinkEntriesAttributes
    {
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
