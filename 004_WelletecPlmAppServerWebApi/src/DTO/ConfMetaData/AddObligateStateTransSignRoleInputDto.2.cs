/*
 * Input pairing a state transition id with a sign role name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class AddObligateStateTransSignRoleInputDto
{
	public int TransId { get; set; }
	public string SignRole { get; set; }
}
