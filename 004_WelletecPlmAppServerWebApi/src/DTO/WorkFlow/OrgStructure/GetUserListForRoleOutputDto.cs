/*
 * Maps one user row assigned to a role; name, full name and mail use ColumnNullable, while Id and
 * Limitduration are non-nullable ints.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Пользователь, которому назначена роль.
    /// </summary>
    public class GetUserListForRoleOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [ColumnNullable("_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_FULLNAME")]
        public string Fullname { get; set; }

        [ColumnNullable("_MAIL")]
        public string Mail { get; set; }

        /// <summary>
        /// GetRoleTreeOutputDto reads the same _LIMITDURATION column as int?.
        /// </summary>
        [Column("_LIMITDURATION")]
        public int Limitduration { get; set; }
    }
}
