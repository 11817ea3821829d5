/*
 * Holds one version with its type, product, state, a deletion permission value, access level and
 * lock.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetRightsToDeleteVersions
    {
        [ColumnAttribute]
        public int _ID_VERSION { get; set; }
        [ColumnAttribute]
        public int _ID_TYPE { get; set; }
        [ColumnAttribute]
        public string _TYPE_NAME { get; set; }
        [ColumnAttribute]
        public string _PRODUCT { get; set; }
        [ColumnAttribute]
        public string _VERSION { get; set; }
        [ColumnAttribute]
        public int _ID_STATE { get; set; }
        [ColumnAttribute]
        public string _STATE_NAME { get; set; }
        [ColumnAttribute]
        public int _ALLOW_DELETE { get; set; }
        [ColumnAttribute]
        public int _ACCESSLEVEL { get; set; }
        /// <summary>
        /// _ID_LOCK is int? here and can be null, while DtoPROC_GetVersionListByMainId declares its
        /// _ID_LOCK as a non-nullable int.
        /// </summary>
        [ColumnNullableAttribute]
        public int? _ID_LOCK { get; set; }
    }
}
