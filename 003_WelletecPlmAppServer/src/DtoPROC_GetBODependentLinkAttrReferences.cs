/*
 * Internal holder of an attribute id and name with a binding rule id, the same shape as
 * DtoPROC_GetBODependentAttrReferences.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetBODependentLinkAttrReferences
    {
        [Column]
        public int _ATTRIBUTE_ID { get; set; }
        [Column]
        public string _ATTRIBUTE_NAME { get; set; }
        [Column]
        public int _BINDING_RULE_ID { get; set; }
    }
}
