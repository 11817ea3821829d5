namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Access level of a type state for each usage condition.
    /// </summary>
    internal class DtoPROC_GetTypeStateEffAccess
    {
        #region Параметры
        
        [Common.Mapping.Column]
        public int _EFF_ID { get; set; }
        
        [Common.Mapping.Column]
        public string _EFF_NAME { get; set; }
        
        [Common.Mapping.Column]
        public short _ACCESS { get; set; }
        
        #endregion
    }
}
