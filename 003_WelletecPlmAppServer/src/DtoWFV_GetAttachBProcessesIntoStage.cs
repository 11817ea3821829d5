/*
 * Holds one flat record of route values plus four attachment values (_ID_USER_ATTACHED,
 * _ATTACHED_USERNAME, _ATTACHED_USERFULLNAME, _DATE_ATTACHMENT) that match, in name and type,
 * those in DtoWFV_GetAttachStagesIntoBProcess.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetAttachBProcessesIntoStage
    {
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _ROUTENAME { get; set; }
        [Column]
        public int _ID_OWNER { get; set; }
        /// <summary>
        /// Spelled _OWNER_NAME, whereas DtoWFV_FindBProcesses uses _OWNERNAME.
        /// </summary>
        [Column]
        public string _OWNER_NAME { get; set; }
        [Column]
        public string _OWNER_FULLNAME { get; set; }
        /// <summary>
        /// Unlike in DtoWFV_FindBProcesses, _DATE_CREATE is a non-nullable DateTime under [Column];
        /// only _DATE_CHANGE, _DATE_START and _DATE_STOP are nullable here.
        /// </summary>
        [Column]
        public DateTime _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CHANGE { get; set; }
        [Column]
        public int _WF_STATE { get; set; }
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
        [Column]
        public int _ID_USER_ATTACHED { get; set; }
        [Column]
        public string _ATTACHED_USERNAME { get; set; }
        [Column]
        public string _ATTACHED_USERFULLNAME { get; set; }
        [Column]
        public DateTime _DATE_ATTACHMENT { get; set; }
    }
}
