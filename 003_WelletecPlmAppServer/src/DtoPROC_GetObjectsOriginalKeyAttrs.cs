/*
 * Holds one record of eleven Column-mapped values: version and type ids, a type name, a document
 * flag, product and original product text, version, state id and name, access level, and a lock
 * value.
 */
namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetObjectsOriginalKeyAttrs
    {
        #region Параметры
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _TYPE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public bool _DOCUMENT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _PRODUCT { get; set; }
        /// <summary>
        /// Kept beside _PRODUCT, so both texts sit in one record.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public string _ORIGINAL_PRODUCT { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _VERSION { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ID_STATE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string _STATE { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int _ACCESSLEVEL { get; set; }
        /// <summary>
        /// _LOCKED is an int, not a bool, so it can carry values other than 0 and 1.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int _LOCKED { get; set; }

        #endregion
    }
}
