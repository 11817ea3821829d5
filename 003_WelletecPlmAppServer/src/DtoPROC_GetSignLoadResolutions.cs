/*
 * Pairs a short _SIGN_TYPE code with a bool _RESOLUTION; both use the Column attribute.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetSignLoadResolutions
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public short _SIGN_TYPE { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public bool _RESOLUTION { get; set; }

        #endregion
    }
}
