/*
 * Same fields as AddObligateStateTransSignRoleInputDto: a transition id and a sign-role name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelObligateTypeStateSignRoleInputDto
	{
		public int TransId { get; set; }
		public string SignRole { get; set; }
	}
}
