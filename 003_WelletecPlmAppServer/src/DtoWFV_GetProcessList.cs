/*
 * Holds sixteen properties. The first six, _ID_ROUTE through _BASENAME, are [Column] ints and
 * strings, and the remaining ten carry [ColumnNullable]. _LOCKED_NAME is the only string under
 * [ColumnNullable]; its declared type is the same as under [Column], since a string can already be
 * null.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetProcessList
    {
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _ROUTENAME { get; set; }
        [Column]
        public int _WF_STATE { get; set; }
        [Column]
        public string _OWNERNAME { get; set; }
        [Column]
        public string _OWNER_FULLNAME { get; set; }
        [Column]
        public string _BASENAME { get; set; }
        [ColumnNullable]
        public int? _PDM_ID { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        /// <summary>
        /// _LOCKED is int? here, so null and 0 stay separate values, unlike the plain int _LOCKED
        /// in DtoWFV_GetBPInfo.
        /// </summary>
        [ColumnNullable]
        public int? _LOCKED { get; set; }
        [ColumnNullable]
        public string _LOCKED_NAME { get; set; }
        /// <summary>
        /// The last five ints, _EXEC_STATE through _WARNING, are all nullable and start as null.
        /// </summary>
        [ColumnNullable]
        public int? _EXEC_STATE { get; set; }
        [ColumnNullable]
        public int? _PARENT_ID_ROUTE { get; set; }
        [ColumnNullable]
        public int? _PARENT_ID { get; set; }
        [ColumnNullable]
        public int? _RESULT_CODE { get; set; }
        [ColumnNullable]
        public int? _WARNING { get; set; }
    }
}
