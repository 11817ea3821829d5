/*
 * Gives a role id and an icon typed as a plain object.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class ChangeSignRoleIconInputDto
    {
	    public int RoleId { get; set; }
		public object Icon { get; set; }
    }
}
