/*
 * Current-user info extended with the connection's current database name.
 */
using Welletec.Plm.AppServer.WebApi.AppServerDTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto
{
    public class UserOutputDto : AuthUserDto
    {
        public string DbName { get; set; }
    }
}
