/*
 * Holds the same fields as DtoPROC_GetVersionBOLocation plus a leading _VERSION_ID, so each record
 * states which version its binding rule and location belong to.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetVersionsBOLocations
    {
        [Column]
        public int _VERSION_ID { get; set; }
        [ColumnNullable]
        public int? _BINDING_RULE_ID { get; set; }
        [Column]
        public string _BINDING_RULE_GROUP { get; set; }
        [Column]
        public string _BINDING_RULE_CONCEPT { get; set; }
        [Column]
        public string _OBJECT_LOCATION { get; set; }
    }
}
