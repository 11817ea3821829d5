/*
 * Six settable properties marked with the Column mapping attribute make up one record. None has
 * logic, so each returns just what was last assigned.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinkAttrValues
    {
        #region Параметры

        [Welletec.Plm.Common.Mapping.Column]
        public int _ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _ATTRTYPE { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public bool _SYSTEM { get; set; }

        /// <summary>
        /// _VALUE and _ID_UNIT are both strings, so no numeric check happens here.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _VALUE { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_UNIT { get; set; }

        #endregion
    }
}
