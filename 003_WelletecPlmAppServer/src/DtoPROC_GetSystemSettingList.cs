/*
 * Holds a single Column-mapped name string, which is null until assigned.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetSystemSettingList
    {
        #region Параметры
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }
        
        #endregion
    }
}
