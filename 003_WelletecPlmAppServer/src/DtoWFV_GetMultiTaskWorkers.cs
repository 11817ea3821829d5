/*
 * Holds one row for a stage worker: role, user, sign-role and group ids, each nullable, with their
 * names, plus a decision, its optional date and a resolution.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetMultiTaskWorkers
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _ID_STAGE { get; set; }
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
        [ColumnNullable]
        public int? _SIGNROLE_ID { get; set; }
        [Column]
        public string _SIGNROLE_NAME { get; set; }
        /// <summary>
        /// _DECISION is a non-nullable int even though the _DECISION_DATE beside it can be null.
        /// </summary>
        [Column]
        public int _DECISION { get; set; }
        [ColumnNullable]
        public DateTime? _DECISION_DATE { get; set; }
        [Column]
        public string _RESOLUTION { get; set; }
        [ColumnNullable]
        public int? _USER_GROUP_ID { get; set; }
    }
}
