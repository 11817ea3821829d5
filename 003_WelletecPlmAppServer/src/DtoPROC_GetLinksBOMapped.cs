using System;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One row per link, with flags telling whether it exists in the product structure and whether
    /// it is mapped.
    /// </summary>
    internal class DtoPROC_GetLinksBOMapped
    {
        #region Параметры

        /// <summary>
        /// Идентификатор связи.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINK { get; set; }

        /// <summary>
        /// Идентификатор типа связи.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_LINKTYPE { get; set; }

        /// <summary>
        /// Тип связи.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _LINK_TYPE { get; set; }

        /// <summary>
        /// Minimal quantity in the relationship.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public double _MIN_QUANTITY { get; set; }

        /// <summary>
        /// Maximum quantity in the relationship.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public double _MAX_QUANTITY { get; set; }

        /// <summary>
        /// Measure of quantity.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_MEASURE { get; set; }

        /// <summary>
        /// Unit of quantity.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _ID_UNIT { get; set; }
        
        /// <summary>
        /// флаг определяет существует ли связь в продакт.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _IS_BO_LINK { get; set; }

        /// <summary>
        /// флаг определяет связан ли объект с ПСИ.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _IS_MAPPED { get; set; }

        /// <summary>
        /// Идентификатор дочернего объекта.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_CHILD { get; set; }
        
        /// <summary>
        /// Тип дочернего объекта
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE_CHILD { get; set; }

        /// <summary>
        /// Product дочернего объекта
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT_CHILD { get; set; }

        /// <summary>
        /// Version дочернего объекта
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION_CHILD { get; set; }

        /// <summary>
        /// guid дочернего объекта
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _CHILD_GUID { get; set; }

        #endregion
    }
}
