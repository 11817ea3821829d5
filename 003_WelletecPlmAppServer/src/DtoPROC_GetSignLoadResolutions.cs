namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Load rule per signature type, with the resolution as a bool.
    /// </summary>
    internal class DtoPROC_GetSignLoadResolutions
    {
        #region Параметры

        [Common.Mapping.Column]
        public short _SIGN_TYPE { get; set; }
        
        [Common.Mapping.Column]
        public bool _RESOLUTION { get; set; }

        #endregion
    }
}
