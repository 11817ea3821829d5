/*
 * Holds a status code and two flags typed as short rather than bool, so _IS_BO and _RESOLUTION can
 * hold any value from -32768 to 32767.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetObjLoadResolutionConfig
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _STATUS { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public short _IS_BO { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public short _RESOLUTION { get; set; }

        #endregion
    }
}
