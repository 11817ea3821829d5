/*
 * Holds one flat record for a stage with its timing, quorum, counting and resolution values, as
 * public get/set properties. Nullable types appear only under [ColumnNullable], and every [Column]
 * property is an int, string or bool.
 */
using System.Diagnostics.CodeAnalysis;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetInfoAboutMultiTask
    {
        [Column]
        public int _ID_STAGE { get; set; }
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _TASK { get; set; }
        [ColumnNullable]
        public int? _CRITICALTERM { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_EXECUTION_PLAN { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        [Column]
        public int _POSSIBLE_DEACTUATED { get; set; }
        [Column]
        public int _ACTUATED { get; set; }
        [Column]
        public int _STATE { get; set; }
        [ColumnNullable]
        public int? _TIME_PLAN { get; set; }
        /// <summary>
        /// _FROM_BPSTART is a non-nullable int here, while DtoWFV_GetAttachStagesIntoBProcess
        /// declares it int? under [ColumnNullable].
        /// </summary>
        [Column]
        public int _FROM_BPSTART { get; set; }
        [ColumnNullable]
        public int? _ID_TBP_STAGE { get; set; }
        /// <summary>
        /// _QUORUM is stored apart from _QUORUM_UNIT; both are non-nullable ints.
        /// </summary>
        [Column]
        public int _QUORUM { get; set; }
        [Column]
        public int _QUORUM_UNIT { get; set; }
        /// <summary>
        /// _REJECT_IMMEDIATE is the only bool here; _ACTUATED and _POSSIBLE_DEACTUATED are ints.
        /// </summary>
        [Column]
        public bool _REJECT_IMMEDIATE { get; set; }
        [Column]
        public int _APPOINTER_WORKERS { get; set; }
        [Column]
        public int _NUMB { get; set; }
        [Column]
        public int _RECEIVED { get; set; }
        [Column]
        public string _RESOLUTION { get; set; }
    }
}
