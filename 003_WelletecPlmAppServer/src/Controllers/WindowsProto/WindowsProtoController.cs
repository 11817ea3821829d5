/*
 * Probes Windows authentication: an unauthenticated call gets 401 with "WWW-Authenticate:
 * Negotiate" to start the handshake, an authenticated one gets its authentication type back, and
 * emptycheck=true returns 200 without any check.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.Controllers.WindowsProto;

[ApiController]
[Route("api/WindowsProto")]
[Tags("WindowsProto")]
[ApiExplorerSettings(IgnoreApi = true)]
public class WindowsProtoController : Controller
{
    [HttpGet("check")]
    public IActionResult Check(bool emptycheck = false)
    {
        if (emptycheck)
        {
            return Ok();
        }
        if (!User.Identity.IsAuthenticated)
        {
            Response.Headers["WWW-Authenticate"] = "Negotiate";
            return Unauthorized();
        }
        var loginankomment = HttpContext.User.Identity.Name;
        var authtype = HttpContext.User.Identity.AuthenticationType;
        return Ok(authtype);
    }
}
