/*
 * Carries type, state and sign-role names, all as strings, for one request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddAllowedTypeStateSignRoleInputDto
    {
        public string TypeName { get; set; }
        public string StateName { get; set; }
        public string SignRole { get; set; }
    }
}
