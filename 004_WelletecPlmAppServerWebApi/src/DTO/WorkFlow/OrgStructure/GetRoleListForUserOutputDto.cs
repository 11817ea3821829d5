/*
 * Maps one role row of a user: _ROLE_ID through Column and _ROLENAME through ColumnNullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Роль пользователя.
    /// </summary>
    public class GetRoleListForUserOutputDto
    {
        [Column("_ROLE_ID")]
        public int RoleId { get; set; }

        [ColumnNullable("_ROLENAME")]
        public string RoleName { get; set; }
    }
}
