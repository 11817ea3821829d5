/*
 * Internal record of an operation id, a state, a nullable role id and a role name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    class DtoWFV_GetRoleListForUserIntoProcess
    {
        [Column] public int _ID_OPERATION { get; set; }
        [Column] public int _STATE { get; set; }

        [ColumnNullable]
        public int? _ROLE_ID { get; set; }

        [Column] public string _ROLENAME { get; set; }
    }
}
