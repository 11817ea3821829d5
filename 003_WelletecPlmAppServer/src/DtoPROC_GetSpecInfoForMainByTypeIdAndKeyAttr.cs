/*
 * Holds a spec info string and an error code, identified by a type id and a key attribute string
 * instead of a single integer id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetSpecInfoForMainByTypeIdAndKeyAttr
    {
        [Column]
        public string _SPEC_INFO { get; set; }
        [Column]
        public int _ERR_CODE { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public string _KEY_ATTR { get; set; }
    }
}
