/*
 * Holds one record of six values. The two product ids are int? under ColumnNullable, so they may
 * be null, while every other int reads 0 when unset.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinkEff
    {
        #region Параметары

        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _EFF_TYPE_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public string _EFFNAME { get; set; }
                
        /// <summary>
        /// Null here means no value, which is distinct from 0.
        /// </summary>
        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _FINAL_PRODUCT_ID { get; set; }

        [Welletec.Plm.Common.Mapping.ColumnNullable]
        public int? _FINAL_PRODUCT_MAIN_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }
                
        #endregion
    }
}
