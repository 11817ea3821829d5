/*
 * Holds a pair of Column-mapped integer ids, one for a rule component and one for a type.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetRuleComponentFullScope
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _RULE_COMPONENT_ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public int _TYPE_ID { get; set; }
        #endregion
    }
}
