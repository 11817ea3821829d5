/*
 * Holds one flat record describing a stage row with its role, user, timing, child, sign-role and
 * attachment values, all as public get/set properties. Each int? or DateTime? property carries
 * [ColumnNullable], and each int, string or DateTime property carries [Column].
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetAttachStagesIntoBProcess
    {
        [Column]
        public int _ID_OPERATION { get; set; }
        [Column]
        public int _ID_BP { get; set; }
        [Column]
        public int _STATE { get; set; }
        [Column]
        public int _ID_ROLE { get; set; }
        [Column]
        public string _ROLENAME { get; set; }
        [Column]
        public int _ID_USER { get; set; }
        [Column]
        public string _USER_NAME { get; set; }
        [Column]
        public string _USER_FULLNAME { get; set; }
        [Column]
        public string _TASK { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_SEND { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public int? _TIME_LIMIT { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CRITICAL { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        /// <summary>
        /// _ACCEPT_ID can be null while its paired _ACCEPT_NAME is a string under [Column];
        /// _SIGNROLE_ID and _SIGNROLE_NAME follow the same pairing.
        /// </summary>
        [ColumnNullable]
        public int? _ACCEPT_ID { get; set; }
        [Column]
        public string _ACCEPT_NAME { get; set; }
        [Column]
        public int _YOU { get; set; }
        [ColumnNullable]
        public int? _ID_CHILD { get; set; }
        [ColumnNullable]
        public int? _CHILD_STATE { get; set; }
        [Column]
        public int _TYPE { get; set; }
        [Column]
        public int _STOP { get; set; }
        [Column]
        public int _CANTRANSFORM { get; set; }
        [ColumnNullable]
        public int? _TIME_PLAN { get; set; }
        /// <summary>
        /// _FROM_BPSTART is int? here but a non-nullable int under [Column] in
        /// DtoWFV_GetInfoAboutMultiTask.
        /// </summary>
        [ColumnNullable]
        public int? _FROM_BPSTART { get; set; }
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        [ColumnNullable]
        public int? _ID_TBP_STAGE { get; set; }
        /// <summary>
        /// _ACTUATED, _POSSIBLE_DEACTUATED, _ASSIGN_OWNER and _IS_CHILD_TYPICAL are plain ints
        /// rather than bools, unlike the bool flags in DtoWFV_GetStageAttachedObjectKinds.
        /// </summary>
        [Column]
        public int _ACTUATED { get; set; }
        [Column]
        public int _POSSIBLE_DEACTUATED { get; set; }
        [Column]
        public int _ASSIGN_OWNER { get; set; }
        [Column]
        public int _IS_CHILD_TYPICAL { get; set; }
        [Column]
        public int _ID_USER_ATTACHED { get; set; }
        [Column]
        public string _ATTACHED_USERNAME { get; set; }
        [Column]
        public string _ATTACHED_USERFULLNAME { get; set; }
        /// <summary>
        /// _DATE_ATTACHMENT is a non-nullable DateTime, as in DtoWFV_GetAttachBProcessesIntoStage.
        /// </summary>
        [Column]
        public DateTime _DATE_ATTACHMENT { get; set; }
    }
}
