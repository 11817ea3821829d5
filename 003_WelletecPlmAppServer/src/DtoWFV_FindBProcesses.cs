/*
 * Holds one flat record of values with no behaviour of its own: route id and name, owner fields,
 * four optional timestamps, state and lock fields, and a block of _PDM_ prefixed values. Each is a
 * public get/set property tagged with a mapping attribute from Welletec.Plm.Common.Mapping. Every
 * int? and DateTime? property carries [ColumnNullable], and every int or string property carries
 * [Column]. Changing a property's nullability therefore goes together with changing its attribute
 * if that pairing is to hold.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_FindBProcesses
    {
        [Column]
        public int _ID_ROUTE { get; set; }
        [Column]
        public string _ROUTENAME { get; set; }
        /// <summary>
        /// _ID_OWNER is nullable here, while the same-named property in
        /// DtoWFV_GetAttachBProcessesIntoStage is a plain int under [Column].
        /// </summary>
        [ColumnNullable]
        public int? _ID_OWNER { get; set; }
        [Column]
        public string _OWNERNAME { get; set; }
        [Column]
        public string _OWNER_FULLNAME { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CREATE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_CHANGE { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_START { get; set; }
        [ColumnNullable]
        public DateTime? _DATE_STOP { get; set; }
        [Column]
        public int _IS_TYPICAL { get; set; }
        [ColumnNullable]
        public int? _ID_BASEPROC { get; set; }
        [Column]
        public string _TASK { get; set; }
        [Column]
        public int _WF_STATE { get; set; }
        [Column]
        public int _LOCKED { get; set; }
        [Column]
        public string _LOCKED_NAME { get; set; }
        [ColumnNullable]
        public int? _PARENT_ID_ROUTE { get; set; }
        [Column]
        public string _BASENAME { get; set; }
        [Column]
        public int _PDM_ID { get; set; }
        [Column]
        public string _PDM_TYPE { get; set; }
        [Column]
        public string _PDM_PRODUCT { get; set; }
        [Column]
        public string _PDM_VERSION { get; set; }
        [Column]
        public string _PDM_STATE { get; set; }
        [ColumnNullable]
        public int? _PDM_ISDOCUMENT { get; set; }
        [ColumnNullable]
        public int? _PDM_ACCESSLEVEL { get; set; }
        [ColumnNullable]
        public int? _PDM_LABEL { get; set; }
        [Column]
        public string _PDM_LABEL_NAME { get; set; }
        [ColumnNullable]
        public int? _PDM_LOCKED { get; set; }
        [ColumnNullable]
        public int? _RESULT_CODE { get; set; }
    }
}
