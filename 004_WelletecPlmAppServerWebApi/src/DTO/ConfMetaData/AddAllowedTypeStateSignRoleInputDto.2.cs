/*
 * Input naming a type, a state and a sign role to allow together.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddAllowedTypeStateSignRoleInputDto
{
	public string TypeName { get; set; }
	public string StateName { get; set; }
	public string SignRole { get; set; }
}
