/*
 * Internal holder of a state id and state name alongside an integer binding rule id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetBOStateReference
    {
        [Column]
        public int _STATE_ID { get; set; }
        [Column]
        public string _STATE_NAME { get; set; }
        [Column]
        public int _BINDING_RULE_ID { get; set; }
    }
}
