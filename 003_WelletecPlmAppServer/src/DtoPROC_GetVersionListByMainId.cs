/*
 * Holds one version entry: ids for the version, type, state, lock, label and parent version,
 * product, version and label strings, a revision number and access level, creation and
 * modification dates, and owner details, of which only the owner id is nullable.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoPROC_GetVersionListByMainId
    {
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
        [Column]
        public string _VERSION { get; set; }
        [Column]
        public DateTime _DATEOFCREATE { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
        [Column]
        public int _REVISION { get; set; }
        [Column]
        public int _ID_LOCK { get; set; }
        [Column]
        public int _ACCESSLEVEL { get; set; }
        [Column]
        public int _LABEL { get; set; }
        [Column]
        public string _LABEL_NAME { get; set; }
        /// <summary>
        /// A non-nullable int, so a version without a parent still needs some integer value here.
        /// </summary>
        [Column]
        public int _ID_PARENTVERSION { get; set; }
        [ColumnNullable]
        public int? _OWNER_ID { get; set; }
        [Column]
        public string _OWNER { get; set; }
        [Column]
        public string _OWNER_FULLNAME { get; set; }
        /// <summary>
        /// Two modification timestamps are kept, _DATEMODIFITY and _VERSION_DATE_MODIFITY, both
        /// non-nullable DateTime values with no null case.
        /// </summary>
        [Column]
        public DateTime _DATEMODIFITY { get; set; }
        [Column]
        public string _SOURCE { get; set; }
        [Column]
        public DateTime _VERSION_DATE_MODIFITY { get; set; }
    }
}
