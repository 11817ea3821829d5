/*
 * Holds thirty properties: eleven int? or DateTime? values tagged [ColumnNullable], and nineteen
 * plain int or string values tagged [Column]. Several ids sit next to a name string, such as
 * _ID_ROLE with _ROLE_NAME, _ID_USER with _USER_NAME, _ACCEPT_ID with _ACCEPT_NAME and
 * _SIGNROLE_ID with _SIGNROLE_NAME. In each pair the id is nullable, and the name is a string that
 * can also be null.
 */
using System;
using Welletec.Plm.Common.Mapping;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer
{
    internal class DtoWFV_GetInfoAboutStage
    {
        [Column]
        public int _ID_OPERATION { get; set; }
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _TASK { get; set; }
        [ColumnNullable]
        public int? _CRITICALTERM { get; set; }
        /// <summary>
        /// Four DateTime? timestamps follow. Each stays null until it is assigned, so a missing
        /// date can be told apart from DateTime.MinValue.
        /// </summary>
        [ColumnNullable]
        public DateTime? _DATE_EXECUTION_PLAN { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        /// <summary>
        /// The ints from here, such as _POSSIBLE_DEACTUATED, _ACTUATED and _STATE, are
        /// non-nullable, so each reads 0 on a new instance.
        /// </summary>
        [Column]
        public int _POSSIBLE_DEACTUATED { get; set; }
        [Column]
        public int _ACTUATED { get; set; }
        [Column]
        public int _STATE { get; set; }
        [ColumnNullable]
        public int? _ID_ROLE { get; set; }
        [Column]
        public string _ROLE_NAME { get; set; }
        [ColumnNullable]
        public int? _ID_USER { get; set; }
        [Column]
        public string _USER_NAME { get; set; }
        [Column]
        public string _USER_FULLNAME { get; set; }
        [Column]
        public int _CANTRANSFORM { get; set; }
        /// <summary>
        /// _TIME_PLAN is nullable but _FROM_BPSTART next to it is not, so a new instance holds null
        /// in the first and 0 in the second.
        /// </summary>
        [ColumnNullable]
        public int? _TIME_PLAN { get; set; }
        [Column]
        public int _FROM_BPSTART { get; set; }
        [ColumnNullable]
        public int? _ACCEPT_ID { get; set; }
        [Column]
        public string _ACCEPT_NAME { get; set; }
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        [ColumnNullable]
        public int? _ID_TBP_STAGE { get; set; }
        /// <summary>
        /// The last five ints, _NUMB through _NEXTSTEP, are all non-nullable [Column] values.
        /// </summary>
        [Column]
        public int _NUMB { get; set; }
        [Column]
        public int _RECEIVED { get; set; }
        [Column]
        public int _ASSIGN_OWNER { get; set; }
        [Column]
        public int _CANDELEGATE { get; set; }
        [Column]
        public int _NEXTSTEP { get; set; }
    }
}
