/*
 * Holds an image attribute of a link entry, with its binary content in _IMAGE. As a byte array,
 * _IMAGE is a reference and may be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinkEntryImageAttributeValue
    {
        [ColumnAttribute]
        public int _ID { get; set; }
        [ColumnAttribute]
        public string _NAME { get; set; }
        [ColumnAttribute]
        public int _ATTRTYPE { get; set; }
        [ColumnAttribute]
        public byte[] _IMAGE { get; set; }
    }
}
