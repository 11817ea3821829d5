/*
 * Input pairing a group id with a role id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class RemoveSignRoleFromGroupInputDto
    {
        public int GroupId { get; set; }
        public int RoleId { get; set; }
    }
}
