/*
 * Holds one attribute value of a link entry: the owning entry id, attribute id, name, type, value
 * text, unit id and a system flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinkEntriesAttributes
    {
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
        /// <summary>
        /// _SYSTEM is a bool here, while the attribute definition classes type their _SYSTEM as
        /// int.
        /// </summary>
        [ColumnAttribute]
        public bool _SYSTEM { get; set; }
    }
}
