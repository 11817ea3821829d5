/*
 * Input setting a sign role's IsSingle flag, carried as an int rather than a bool.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class ChangeSignRoleIsSingleInputDto
{
	public int RoleId { get; set; }
	public int IsSingle { get; set; }
}
