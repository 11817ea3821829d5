/*
 * Pairs a transition id with a sign role name, as AddObligateStateTransSignRoleInputDto does, for
 * removal.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class DelObligateTypeStateSignRoleInputDto
{
	public int TransId { get; set; }
	public string SignRole { get; set; }
}
