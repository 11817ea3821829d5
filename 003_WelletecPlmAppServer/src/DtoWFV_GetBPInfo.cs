/*
 * Holds twenty-six properties that mix two tags. Every property typed int? or DateTime? carries
 * [ColumnNullable], and every plain int or string property carries [Column]. The System import is
 * there for DateTime.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetBPInfo
    {
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _ROUTENAME { get; set; }
        /// <summary>
        /// _ID_OWNER can be null, and the owner name strings beside it can also be null even under
        /// [Column], so none of the three is guaranteed to be set.
        /// </summary>
        [ColumnNullable]
        public int? _ID_OWNER { get; set; }
        [Column]
        public string _OWNERNAME { get; set; }
        [Column]
        public string _OWNER_FULLNAME { get; set; }
        /// <summary>
        /// These timestamps are DateTime?, so an unset value stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CHANGE { get; set; }
        [Column]
        public string _BASENAME { get; set; }
        [ColumnNullable]
        public int? _PDM_ID { get; set; }
        [Column]
        public int _WF_STATE { get; set; }
        [Column]
        public int _IS_TYPICAL { get; set; }
        [ColumnNullable]
        public int? _ID_BASEPROC { get; set; }
        [Column]
        public string _TASK { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        [Column]
        public int _LOCKED { get; set; }
        [Column]
        public string _LOCKED_NAME { get; set; }
        [ColumnNullable]
        public int? _PARENT_ID_ROUTE { get; set; }
        [ColumnNullable]
        public int? _RESULT_CODE { get; set; }
        [Column]
        public string _PDM_TYPE { get; set; }
        [Column]
        public string _PDM_PRODUCT { get; set; }
        [Column]
        public string _PDM_VERSION { get; set; }
        [Column]
        public string _PDM_STATE { get; set; }
        /// <summary>
        /// The three trailing _PDM_ ints are nullable, unlike the _PDM_ strings above, so a null
        /// value and 0 stay distinct.
        /// </summary>
        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }
        [ColumnNullable]
        public int? _PDM_ACCESSLEVEL { get; set; }
        [ColumnNullable]
        public int? _PDM_LOCKED { get; set; }
    }
}
