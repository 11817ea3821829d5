/*
 * Exposes two GET endpoints under api/SSO. One returns the text from GenerateSSOMigration(true) as
 * a downloadable UTF-8 JSON file. The other returns the SSO service URL, mapping
 * InvalidOperationException to 404.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.ServiceModel.Channels;

namespace Welletec.Plm.AppServer.SSO.WebApi;

/// <summary>
/// Контроллер работы с Single-Sign-On.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class SSOController : ControllerBase
{
    private readonly IMainSystemConnectionContract _mainSystemConntection;
    private readonly IOrgStructureContract _orgStructureSystem;

    public SSOController(IMainSystemConnectionContract mainSystemConntection, IOrgStructureContract orgStructureSystem)
    {
        // Null dependencies fail construction at once, so the actions use both fields without
        // checks.
        _mainSystemConntection = mainSystemConntection ?? throw new ArgumentNullException(nameof(mainSystemConntection));
        _orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
    }

    /// <summary>
    /// Выдает файл с настройками для синхронизации из Loodsman.
    /// </summary>
    [HttpGet("generate-sso-migration")]
    public IActionResult GenerateSSOMigration()
    {
        string contentType = "application/octet-stream";
        string prefixName = $"YOUR_APP_ID_PLACEHOLDER-CAS-Synchronization-Loodsman-{Environment.MachineName}-";
        // The name is the prefix, which carries the machine name, followed by CurrentBase and
        // ".json".
        string fileDownloadName = $"{prefixName}{_mainSystemConntection.CurrentBase}.json";
        string data = _orgStructureSystem.GenerateSSOMigration(true);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
        // File() sends the bytes with this download name and content type.
        return File(bytes, contentType, fileDownloadName);
    }

    /// <summary>
    /// Возвращает адрес для связи с service.
    /// </summary>
    [HttpGet("get-sso-service-url")]
    public IActionResult GetSSOServiceUrl()
    {
        string result;
        try
        {
            result = _orgStructureSystem.GetSSOServiceUrl();
        }
        catch (InvalidOperationException e)
        {
            // Only InvalidOperationException becomes 404 with its message; other exceptions
            // propagate out of the action.
            return NotFound(e.Message);
        }
        return Ok(result);
    }
}
