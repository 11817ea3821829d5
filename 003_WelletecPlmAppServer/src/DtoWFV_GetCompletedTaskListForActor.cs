/*
 * Internal record of 47 auto-properties and no logic. The nine DateTime members and
 * _PDM_ISDOCUMENT are nullable and tagged ColumnNullable, and all other members use Column.
 * Several names appear both with and without a _BP suffix, such as _DATE_START and _DATE_START_BP
 * or _TASK and _TASK_BP, and each is a separate property.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetCompletedTaskListForActor
    {
        [Column] public int _ID_OPERATION { get; set; }
        [Column] public int _STATE { get; set; }
        [Column] public int _ID_ROLE { get; set; }
        [Column] public string _ROLENAME { get; set; }
        [Column] public int _ID_USER { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public string _USER_FULLNAME { get; set; }
        [Column] public string _TASK { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }

        /// <summary>
        /// _TIME_LIMIT is a plain int, so an unset value reads as 0 and can't be told apart from a
        /// stored 0. _DATE_CRITICAL just below is nullable.
        /// </summary>
        [Column] public int _TIME_LIMIT { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_CRITICAL { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }

        [Column] public int _ID_ROUTE { get; set; }
        [Column] public string _ROUTENAME { get; set; }
        [Column] public int _RIGHT_EDITBP { get; set; }
        [Column] public int _LOCKED { get; set; }
        [Column] public string _LOCKED_NAME { get; set; }
        [Column] public int _LOCKED_BP { get; set; }
        [Column] public int _WF_STATE { get; set; }
        [Column] public int _PARENT_ID_ROUTE { get; set; }
        [Column] public int _ID_OWNER { get; set; }
        [Column] public string _OWNERNAME { get; set; }
        [Column] public string _OWNER_FULLNAME { get; set; }
        [Column] public string _BASENAME { get; set; }
        /// <summary>
        /// This _PDM_ID can't hold null, unlike the int? in DtoWFV_GetActiveProcessList, so an
        /// absent id shows as 0.
        /// </summary>
        [Column] public int _PDM_ID { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_CREATE_BP { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START_BP { get; set; }

        [Column] public int _YOU { get; set; }
        [Column] public int _TYPE { get; set; }
        [Column] public int _STOP { get; set; }
        [Column] public int _PARENT_ID { get; set; }
        /// <summary>
        /// _CANTRANSFORM and _FROM_BPSTART are short rather than int, so they only hold -32768 to
        /// 32767, and an int value assigned to them needs a cast.
        /// </summary>
        [Column] public short _CANTRANSFORM { get; set; }
        [Column] public int _TIME_PLAN { get; set; }
        [Column] public short _FROM_BPSTART { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CHANGE { get; set; }

        [Column] public int _IS_TYPICAL { get; set; }
        [Column] public int _ID_BASEPROC { get; set; }
        [Column] public string _TASK_BP { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_STOP_BP { get; set; }

        [Column] public string _PDM_TYPE { get; set; }
        [Column] public string _PDM_PRODUCT { get; set; }
        [Column] public string _PDM_VERSION { get; set; }
        [Column] public string _PDM_STATE { get; set; }

        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }

        /// <summary>
        /// This _PDM_ACCESSLEVEL is a plain int, but it is int? in DtoWFV_GetAttachDocListIntoBP
        /// and DtoWFV_GetProcListByObjectEx.
        /// </summary>
        [Column] public int _PDM_ACCESSLEVEL { get; set; }
    }
}
