/*
 * Input setting a sign role's icon; Icon is an untyped object and may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class ChangeSignRoleIconInputDto
{
	public int RoleId { get; set; }
	public object? Icon { get; set; }
}
