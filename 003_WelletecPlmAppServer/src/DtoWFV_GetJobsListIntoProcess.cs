/*
 * Internal record holding a stage id, three nullable dates, an execution state, a type, and role
 * and user names with their ids.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetJobsListIntoProcess
    {
        [Column] public int _ID_STAGE { get; set; }

        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }

        [Column] public int _EXEC_STATE { get; set; }
        [Column] public string _ROLENAME { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public string _USER_FULLNAME { get; set; }
        [Column] public int _TYPE { get; set; }

        /// <summary>
        /// The user and role ids are int?, so null rather than 0 marks an absent id. The name
        /// strings above them default to null.
        /// </summary>
        [ColumnNullable]
        public int? _ID_USER { get; set; }
        [ColumnNullable]
        public int? _ID_ROLE { get; set; }
    }
}
