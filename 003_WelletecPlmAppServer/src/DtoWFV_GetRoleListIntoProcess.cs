/*
 * Internal record of a stage id with nullable state, role id and user id, plus role and user
 * names. The full-name field is _FULLNAME, not _USER_FULLNAME.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetRoleListIntoProcess
    {
        [Column] public int _ID_STAGE { get; set; }

        [ColumnNullable]
        public int? _STATE { get; set; }
        [ColumnNullable]
        public int? _ROLE_ID { get; set; }

        [Column] public string _ROLENAME { get; set; }

        [ColumnNullable]
        public int? _USER_ID { get; set; }

        [Column] public string _USERNAME { get; set; }
        [Column] public string _FULLNAME { get; set; }
    }

}
