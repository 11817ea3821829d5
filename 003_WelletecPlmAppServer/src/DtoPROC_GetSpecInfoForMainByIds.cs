/*
 * Holds an id, a spec info string and an integer error code, the same three fields as
 * DtoPROC_GetSpecInfoForLinks and DtoPROC_GetSpecInfoForVersions.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetSpecInfoForMainByIds
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _SPEC_INFO { get; set; }
        [Column]
        public int _ERR_CODE { get; set; }
    }
}
