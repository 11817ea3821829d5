/*
 * Holds a version's id, type, product, version string and state, with integer delete permission
 * and access level, plus a lock id that alone is nullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetRightsToDeleteVersions
    {
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public string _TYPE_NAME { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
        [Column]
        public string _VERSION { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
        [Column]
        public string _STATE_NAME { get; set; }
        /// <summary>
        /// An int, not a bool, so the holder keeps whatever integer value is mapped into it.
        /// </summary>
        [Column]
        public int _ALLOW_DELETE { get; set; }
        [Column]
        public int _ACCESSLEVEL { get; set; }
        [ColumnNullable]
        public int? _ID_LOCK { get; set; }
    }
}
