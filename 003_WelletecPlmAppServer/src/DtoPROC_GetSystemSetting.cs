/*
 * Holds a setting name with its value as raw bytes; _VALUE is not decoded here and stays null
 * until assigned.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetSystemSetting
    {
        #region Параметры
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public byte[] _VALUE { get; set; }
        
        #endregion
    }
}
