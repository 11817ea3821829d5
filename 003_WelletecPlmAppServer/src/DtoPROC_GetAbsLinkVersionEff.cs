/*
 * Holds four Column-mapped values for one record. Only _FINAL_PRODUCT_ID is nullable, marked
 * ColumnNullable, so it can be absent while the other ids default to 0.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinkVersionEff
    {
        #region Параметры
        
        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_TYPE_ID { get; set; }
        
        [Welletec.Plm.Common.Mapping.Column]
        public string _EFF_TYPE_NAME { get; set; }
        
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _FINAL_PRODUCT_ID { get; set; }

        #endregion
    }
}
