namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One row per positioned link, carrying both the current and the fixed version ids.
    /// </summary>
    internal class DtoPROC_GetAbsLinks
    {
        #region Параметары

        [Common.Mapping.Column]
        public int _ABS_LINK_ID { get; set; }

        [Common.Mapping.Column]
        public int _LINK_ID { get; set; }

        /// <summary>
        /// Порядковый "номер позиции", записывается пользователем
        /// </summary>
        [Common.Mapping.Column]
        public int _ORDER { get; set; }

        [Common.Mapping.Column]
        public int _VERSION_ID { get; set; }

        /// <summary>
        /// Kept apart from the version id; the two need not be equal.
        /// </summary>
        [Common.Mapping.Column]
        public int _FIXED_VERSION_ID { get; set; }

        #endregion
    }
}
