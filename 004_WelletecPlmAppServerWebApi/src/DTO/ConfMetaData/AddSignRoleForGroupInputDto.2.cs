/*
 * Input pairing a group id with a sign role id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddSignRoleForGroupInputDto
{
	public int GroupId { get; set; }
	public int RoleId { get; set; }

}
