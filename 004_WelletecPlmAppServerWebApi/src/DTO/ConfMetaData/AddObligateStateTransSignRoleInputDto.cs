/*
 * Ties a transition, given by int id, to a sign role given by name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddObligateStateTransSignRoleInputDto
	{
		public int TransId { get; set; }
		public string SignRole { get; set; }
	}
}
