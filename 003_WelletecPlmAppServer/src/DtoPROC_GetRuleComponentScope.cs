/*
 * Holds a type id, a type name and a document flag, all under Column; until set, the flag reads
 * false and the id reads 0.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetRuleComponentScope
    {
        #region Параметры
        [Welletec.Plm.Common.Mapping.Column]
        public int _TYPE_ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE_NAME { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public bool _IS_DOCUMENT { get; set; }
        #endregion
    }
}
