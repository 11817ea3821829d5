/*
 * Holds five integer values for one record, all under the Column attribute and none nullable, so
 * each reads 0 if never set.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetAbsLinks
    {
        #region Параметары

        [Welletec.Plm.Common.Mapping.Column]
        public int _ABS_LINK_ID { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _LINK_ID { get; set; }

        /// <summary>
        /// Порядковый "номер позиции", записывается пользователем
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _ORDER { get; set; }

        [Welletec.Plm.Common.Mapping.Column]
        public int _VERSION_ID { get; set; }

        /// <summary>
        /// Kept separate from _VERSION_ID; nothing here requires the two to match.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _FIXED_VERSION_ID { get; set; }

        #endregion
    }
}
