/*
 * Names the type, state and group whose access entry is removed.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DeleteRoleTypeStateAccessInputDto
{
	public string TypeName { get; set; }
	public string StateName { get; set; }
	public string GroupName { get; set; }
}
