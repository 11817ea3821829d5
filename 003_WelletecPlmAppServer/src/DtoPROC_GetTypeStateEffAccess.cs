/*
 * Holds an id and name pair with an _ACCESS code typed as short, which limits it to -32768 through
 * 32767.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetTypeStateEffAccess
    {
        #region Параметры
        
        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _EFF_NAME { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public short _ACCESS { get; set; }
        
        #endregion
    }
}
