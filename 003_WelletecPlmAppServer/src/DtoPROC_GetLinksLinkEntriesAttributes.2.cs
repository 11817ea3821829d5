/*
 * Holds one attribute value of a link entry across several links. Its members are those of
 * DtoPROC_GetLinkEntriesAttributes with _ID_LINK added first, so each row also tells which link it
 * belongs to.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinksLinkEntriesAttributes
    {
        [ColumnAttribute]
        public int _ID_LINK { get; set; }
        [ColumnAttribute]
        public int _ID_LINKENTRY { get; set; }
        [ColumnAttribute]
        public int _ID { get; set; }
        [ColumnAttribute]
        public string _NAME { get; set; }
        [ColumnAttribute]
        public int _ATTRTYPE { get; set; }
        [ColumnAttribute]
        public string _VALUE { get; set; }
        [ColumnAttribute]
        public string _ID_UNIT { get; set; }
        [ColumnAttribute]
        public bool _SYSTEM { get; set; }
    }
}
