/*
 * Holds one version row: its ids, product, version, revision, state, lock, access, label, parent
 * version, owner, source and two modification times. Every member is under ColumnAttribute except
 * the nullable _OWNER_ID.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoPROC_GetVersionListByMainId
    {
        [ColumnAttribute]
        public int _ID_VERSION { get; set; }
        [ColumnAttribute]
        public int _ID_TYPE { get; set; }
        [ColumnAttribute]
        public string _PRODUCT { get; set; }
        [ColumnAttribute]
        public string _VERSION { get; set; }
        /// <summary>
        /// DateTime members are value types; one that is never assigned keeps DateTime.MinValue.
        /// </summary>
        [ColumnAttribute]
        public DateTime _DATEOFCREATE { get; set; }
        [ColumnAttribute]
        public int _ID_STATE { get; set; }
        [ColumnAttribute]
        public int _REVISION { get; set; }
        [ColumnAttribute]
        public int _ID_LOCK { get; set; }
        [ColumnAttribute]
        public int _ACCESSLEVEL { get; set; }
        [ColumnAttribute]
        public int _LABEL { get; set; }
        [ColumnAttribute]
        public string _LABEL_NAME { get; set; }
        [ColumnAttribute]
        public int _ID_PARENTVERSION { get; set; }
        /// <summary>
        /// _OWNER_ID can be null, while _OWNER and _OWNER_FULLNAME beside it are plain strings
        /// under ColumnAttribute.
        /// </summary>
        [ColumnNullableAttribute]
        public int? _OWNER_ID { get; set; }
        [ColumnAttribute]
        public string _OWNER { get; set; }
        [ColumnAttribute]
        public string _OWNER_FULLNAME { get; set; }
        /// <summary>
        /// _DATEMODIFITY and _VERSION_DATE_MODIFITY are separate DateTime members, so the two times
        /// are stored apart.
        /// </summary>
        [ColumnAttribute]
        public DateTime _DATEMODIFITY { get; set; }
        [ColumnAttribute]
        public string _SOURCE { get; set; }
        [ColumnAttribute]
        public DateTime _VERSION_DATE_MODIFITY { get; set; }
    }
}
