/*
 * Names a type, a state and a group, all by string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
	public class DeleteRoleTypeStateAccessInputDto
	{
		public string TypeName { get; set; }
		public string StateName { get; set; }
		public string GroupName { get; set; }
	}
}
