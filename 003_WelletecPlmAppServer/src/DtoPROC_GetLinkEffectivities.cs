/*
 * Holds six values for one record. _FINAL_PRODUCT_ID and _FINAL_PRODUCT_MAIN_ID are int? under
 * ColumnNullable and may be null. The layout matches DtoPROC_GetAbsLinkEff except for the names of
 * its first and third properties.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetLinkEffectivities
    {
        #region Параметары

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_EFF_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_TYPE_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _EFF_TYPE_NAME { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _FINAL_PRODUCT_ID { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _FINAL_PRODUCT_MAIN_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }

        #endregion
    }
}
