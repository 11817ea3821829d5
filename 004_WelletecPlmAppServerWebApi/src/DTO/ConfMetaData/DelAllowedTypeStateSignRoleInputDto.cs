/*
 * Same three strings as AddAllowedTypeStateSignRoleInputDto: type, state and sign-role names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class DelAllowedTypeStateSignRoleInputDto
	{
		public string TypeName { get; set; }
		public string StateName { get; set; }
		public string SignRole { get; set; }
	}
}
