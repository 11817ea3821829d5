/*
 * Holds an attribute id, name and integer type, with the image kept as a raw byte array.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetLinkEntryImageAttributeValue
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _ATTRTYPE { get; set; }
        [Column]
        public byte[] _IMAGE { get; set; }
    }
}
