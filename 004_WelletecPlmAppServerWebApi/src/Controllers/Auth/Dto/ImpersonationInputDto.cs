/*
 * Request body carrying the user name passed to the connection's ImpersonateAs.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto;

public class ImpersonationInputDto
{
    public string Username { get; set; }
}
