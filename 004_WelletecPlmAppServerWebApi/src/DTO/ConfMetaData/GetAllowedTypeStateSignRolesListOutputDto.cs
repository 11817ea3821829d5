/*
 * One sign role per row, with its id from _SIGNROLE_ID and its name from _SIGNROLE_NAME.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetAllowedTypeStateSignRolesListOutputDto
    {
        [Column("_SIGNROLE_ID")]
        public int SignRoleId { get; set; }

        [Column("_SIGNROLE_NAME")]
        public string SignRoleName { get; set; }
    }
}
