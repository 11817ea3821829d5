/*
 * Internal holder of a binding rule id, which may be null under ColumnNullable, with its group,
 * concept and object location strings.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetVersionBOLocation
    {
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
