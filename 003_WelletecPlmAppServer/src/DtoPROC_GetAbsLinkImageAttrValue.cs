/*
 * Holds an id, a name and a type code, with the image kept as a raw byte array; _IMAGE stays null
 * until assigned.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinkImageAttrValue
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ATTRTYPE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public byte[] _IMAGE { get; set; }

        #endregion
    }
}
