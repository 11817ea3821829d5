/*
 * Same fields as AddAllowedTypeStateSignRoleInputDto, naming the allowance to remove.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelAllowedTypeStateSignRoleInputDto
{
	public string TypeName { get; set; }
	public string StateName { get; set; }
	public string SignRole { get; set; }
}
