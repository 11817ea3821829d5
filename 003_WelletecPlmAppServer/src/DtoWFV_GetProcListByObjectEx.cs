/*
 * Internal record of 24 auto-properties. Eight are nullable and tagged ColumnNullable: the three
 * dates, _EXEC_STATE, _RESULT_CODE and three _PDM_ integers. The rest use Column.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetProcListByObjectEx
    {
        [Column] public int _ID_ROUTE { get; set; }
        [Column] public string _ROUTENAME { get; set; }
        [Column] public int _WF_STATE { get; set; }
        [Column] public string _OWNERNAME { get; set; }
        [Column] public string _OWNER_FULLNAME { get; set; }
        [Column] public string _BASENAME { get; set; }
        /// <summary>
        /// _PDM_ID is a plain int, while _PDM_ISDOCUMENT, _PDM_ACCESSLEVEL and _PDM_LOCKED below
        /// are int?, so a missing id shows as 0 but a missing flag shows as null.
        /// </summary>
        [Column] public int _PDM_ID { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }

        /// <summary>
        /// _LOCKED is a non-nullable int and _PDM_LOCKED near the end is int?. They are separate
        /// properties, and nothing here keeps them in step.
        /// </summary>
        [Column] public int _LOCKED { get; set; }
        [Column] public string _LOCKED_NAME { get; set; }

        [ColumnNullable]
        public int? _EXEC_STATE { get; set; }

        [Column] public string _ROLENAME { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public string _USER_FULLNAME { get; set; }

        [ColumnNullable]
        public int? _RESULT_CODE { get; set; }

        [Column] public string _PDM_TYPE { get; set; }
        [Column] public string _PDM_PRODUCT { get; set; }
        [Column] public string _PDM_VERSION { get; set; }
        [Column] public string _PDM_STATE { get; set; }

        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }
        [ColumnNullable]
        public int? _PDM_ACCESSLEVEL { get; set; }
        [ColumnNullable]
        public int? _PDM_LOCKED { get; set; }
    }

}
