/*
 * Pairs a group and a role, both by int id; an id left unset is 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddSignRoleForGroupInputDto 	
	{
		public int GroupId { get; set; }
		public int RoleId { get; set; }
    }
}
