/*
 * Serves two version 1 SSO endpoints by delegating to the injected contracts and only shaping the
 * HTTP reply. One returns the org-structure contract's migration text as a downloadable JSON file
 * named after this host and the current base. The other returns the SSO service URL, or 404 when
 * the contract cannot supply one.
 */
using System;

using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Extensions;

using Microsoft.AspNetCore.Mvc;

using Asp.Versioning;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SSO;

[ApiVersion(ApiVersions.V1)]
[Route(ApiRoutes.SSO)]
[Tags(Tags.SSO)]
public class SSOControllerV1 : ApiController
{
    private readonly IMainSystemConnectionContract _mainSystemConntection;
    private readonly IOrgStructureContract _orgStructureSystem;

    public SSOControllerV1(IMainSystemConnectionContract mainSystemConntection, IOrgStructureContract orgStructureSystem)
    {
        // Both dependencies are checked here, so the actions below can use the fields without null
        // checks.
        _mainSystemConntection = mainSystemConntection ?? throw new ArgumentNullException(nameof(mainSystemConntection));
        _orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
    }

    [HttpGet("generate-sso-migration")]
    public IActionResult GenerateSSOMigration()
    {
        string mediaType = "application/octet-stream";
        string namePatren = "AD4BD2291559433DBC593ED93AA68CE3-CAS-Synchronization-Loodsman-" + Environment.MachineName + "-";
        // The name is the fixed prefix, the machine name, a dash, the current base and ".json";
        // host "SRV1" with base "Main" ends in "-SRV1-Main.json".
        string fileName = $"{namePatren}{_mainSystemConntection.CurrentBase}.json";
        string data = _orgStructureSystem.GenerateSSOMigration(true);

        // File needs bytes, so the text is encoded as UTF-8; the octet-stream type makes clients
        // treat it as a download.
        var bytes = Encoding.UTF8.GetBytes(data);

        return File(bytes, mediaType, fileName);
    }

    [HttpGet("get-sso-service-url")]
    public IActionResult GetSSOServiceUrl()
    {
        string? url;
        try
        {
            url = _orgStructureSystem.GetSSOServiceUrl();
        }
        catch (InvalidOperationException error)
        {
            // Only InvalidOperationException becomes a 404 carrying its message; any other
            // exception propagates out of the action.
            return NotFound(error.Message);
        }
        return Ok(url);
    }
}
