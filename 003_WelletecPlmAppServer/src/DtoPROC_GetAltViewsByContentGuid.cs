/*
 * Holds five strings (type name, product, version, revision number and extension), with the same
 * properties as DtoPROC_GetAltViewsByContentId.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetAltViewsByContentGuid
    {
        [Column]
        public string _TYPE_NAME { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
        [Column]
        public string _VERSION { get; set; }
        [Column]
        public string _REVISION_NUMBER { get; set; }
        [Column]
        public string _EXT { get; set; }
    }
}
