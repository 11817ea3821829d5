/*
 * Input creating a sign role with a name, icon bytes and an int IsSingle.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class CreateSignRoleInputDto
{
	public string RoleName { get; set; }
	public byte[] Icon { get; set; }
	public int IsSingle { get; set; }
}
