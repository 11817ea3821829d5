/*
 * Holds one record pairing an integer link id with an attribute name and its value, both kept as
 * Column-mapped strings.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetExistsLinkAttributesBoMapped
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINK { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _ATTR_NAME { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _ATTR_VALUE { get; set; }

        #endregion
    }
}
