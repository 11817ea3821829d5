/*
 * Maps one signing role row; the role name uses ColumnNullable, and IsSingle arrives as an int
 * rather than a bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Подписная роль.
    /// </summary>
    public class GetRoleSignByUserOutputDto
    {
        [Column("_ROLE_ID")]
        public int RoleId { get; set; }

        [ColumnNullable("_ROLE")]
        public string Role { get; set; }

        [Column("_IS_SINGLE")]
        public int IsSingle { get; set; }
    }
}
