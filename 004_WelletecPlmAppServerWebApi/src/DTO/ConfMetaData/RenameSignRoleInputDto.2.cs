/*
 * Input giving a role id and its new name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class RenameSignRoleInputDto
    {
        public int RoleId { get; set; }
        public string NewRoleName { get; set; } = null!;
    }
}
