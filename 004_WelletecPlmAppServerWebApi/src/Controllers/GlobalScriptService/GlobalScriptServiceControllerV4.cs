/*
 * Exposes the global script service as an HTTP API under api/v{version}/GlobalScriptService,
 * mostly by forwarding each request to GSSFacade and returning the status code and envelope it
 * produces unchanged. Routes answer API versions 4.0 and 5.0. Where a route behaves differently
 * per version, MapToApiVersion chooses between a legacy method and its _V5 twin, and methods
 * without that attribute serve both versions. Download endpoints unwrap the facade result into a
 * file stream, or turn its error into an envelope. ReceiveInteraction alone skips the facade: it
 * checks a ClientId header against a fixed Guid, then pushes the request to SignalR connections in
 * a per-batch group of InteractiveScriptsHub.
 */
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Enums;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;

/// <summary>
/// The two ApiVersion attributes make every action reachable under both v4.0 and v5.0 unless the
/// action narrows itself with MapToApiVersion, so two methods can share one HTTP verb and template
/// without an ambiguous match.
/// </summary>
[Tags("GlobalScriptService")]
[Route("api/v{version:apiVersion}/GlobalScriptService")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class GlobalScriptServiceControllerV4 : ApiController
{
    /// <summary>
    /// The only client id ClientAuthorized accepts, so it gates ReceiveInteraction. Changing it
    /// means every caller of that endpoint must send the new value in the header.
    /// </summary>
    private static readonly Guid _callbackClientId = Guid.Parse("00000000-0000-0000-0000-000000000000");
    /// <summary>
    /// Header read by ClientAuthorized. ASP.NET Core header lookup ignores case, so "clientid"
    /// matches as well.
    /// </summary>
    private const string CLIENT_ID_HEADER_NAME = "ClientId";

    /// <summary>
    /// Every endpoint except ReceiveInteraction hands its work to this facade, which picks the HTTP
    /// status as well as the payload.
    /// </summary>
    private readonly GSSFacade _gssFacade;
    /// <summary>
    /// Used only by ReceiveInteraction to send messages to hub clients from outside a hub
    /// connection.
    /// </summary>
    private readonly IHubContext<InteractiveScriptsHub> _interactiveScriptsHub;

    public GlobalScriptServiceControllerV4(GSSFacade gssFacade, IHubContext<InteractiveScriptsHub> interactiveScriptsHub)
    {
        _gssFacade = gssFacade;
        _interactiveScriptsHub = interactiveScriptsHub;
    }

    [ProducesResponseType<Envelope<IEnumerable<ScriptEncodingFullDto>>>(200)]
    [HttpGet("script-encodings")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptEncodingFullDto>>>> GetScriptEncodings()
    {
        // The facade returns a (statusCode, response) tuple. StatusCode writes that code and
        // serializes the envelope as the body, so whether the client sees 200, 404 or 409 is
        // decided entirely by the facade.
        var (statusCode, response) = await _gssFacade.GetScriptEncodingsAsync();
        return StatusCode(statusCode, response);
    }

    #region ScriptType

    /// <summary>
    /// Version 4.0 handler for POST script-types. RegisterScriptType_V5 shares the same verb and
    /// template, and MapToApiVersion keeps exactly one of them per request version. Obsolete only
    /// warns code that calls this method and points to the V5 method; the route itself stays live.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйRegisterScriptType_V5")]
    [ProducesResponseType<Envelope<int>>(200)]
    [ProducesResponseType<Envelope<int>>(404)]
    [ProducesResponseType<Envelope<int>>(409)]
    [HttpPost("script-types")]
    public async Task<ActionResult<Envelope<int>>> RegisterScriptType(RegisterScriptTypeDto item)
    {
        var (statusCode, response) = await _gssFacade.RegisterScriptTypeAsync_V4(item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Version 5.0 handler for the same route. It binds a different DTO and calls a separate facade
    /// method, so a change to one version's contract does not touch the other.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<int>>(200)]
    [ProducesResponseType<Envelope<int>>(404)]
    [ProducesResponseType<Envelope<int>>(409)]
    [HttpPost("script-types")]
    public async Task<ActionResult<Envelope<int>>> RegisterScriptType_V5(RegisterScriptTypeDto_V5 item)
    {
        var (statusCode, response) = await _gssFacade.RegisterScriptTypeAsync_V5(item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The :int constraint means a segment such as "abc" never reaches this action and routing
    /// answers 404 before the facade is called.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйUpdateScriptType_V5")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPut("script-types/{id:int}")]
    public async Task<ActionResult<Envelope>> UpdateScriptType(int id, UpdateScriptTypeDto item)
    {
        var (statusCode, response) = await _gssFacade.UpdateScriptTypeAsync_V4(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The V5 update uses its own DTO and facade method, mirroring the split used for registration.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPut("script-types/{id:int}")]
    public async Task<ActionResult<Envelope>> UpdateScriptType_V5(int id, UpdateScriptTypeDto_V5 item)
    {
        var (statusCode, response) = await _gssFacade.UpdateScriptTypeAsync_V5(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Has no MapToApiVersion, so this one method serves DELETE script-types/{id} for both 4.0 and
    /// 5.0.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpDelete("script-types/{id:int}")]
    public async Task<ActionResult<Envelope>> DeleteScriptType(int id)
    {
        var (statusCode, response) = await _gssFacade.DeleteScriptTypeAsync(id);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Legacy list of script types with no filter parameter. Version 5.0 requests go to
    /// GetScriptTypes_V5 instead.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйGetScriptTypes_V5")]
    [ProducesResponseType<Envelope<IEnumerable<ScriptTypeDto>>>(200)]
    [HttpGet("script-types")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptTypeDto>>>> GetScriptTypes()
    {
        var (statusCode, response) = await _gssFacade.GetScriptTypesAsync_V4();
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// workArea binds from the query string as a ScriptWorkAreas value. When the query omits it,
    /// null is passed to the facade unchanged.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<IEnumerable<ScriptTypeDto_V5>>>(200)]
    [HttpGet("script-types")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptTypeDto_V5>>>> GetScriptTypes_V5(ScriptWorkAreas? workArea = null)
    {
        var (statusCode, response) = await _gssFacade.GetScriptTypesAsync_V5(workArea);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The legacy and V5 lookups differ only in their DTO shape and facade method; the route and
    /// the int constraint are shared.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйGetScriptTypeById_V5")]
    [ProducesResponseType<Envelope<ScriptTypeDto>>(200)]
    [ProducesResponseType<Envelope<ScriptTypeDto>>(404)]
    [HttpGet("script-types/{id:int}")]
    public async Task<ActionResult<Envelope<ScriptTypeDto>>> GetScriptTypeById(int id)
    {
        var (statusCode, response) = await _gssFacade.GetScriptTypeByIdAsync_V4(id);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<ScriptTypeDto_V5>>(200)]
    [ProducesResponseType<Envelope<ScriptTypeDto_V5>>(404)]
    [HttpGet("script-types/{id:int}")]
    public async Task<ActionResult<Envelope<ScriptTypeDto_V5>>> GetScriptTypeById_V5(int id)
    {
        var (statusCode, response) = await _gssFacade.GetScriptTypeByIdAsync_V5(id);
        return StatusCode(statusCode, response);
    }

    #endregion

    #region Script

    /// <summary>
    /// [FromForm] binds the DTO from form fields, so clients must send form data rather than a JSON
    /// body. The same holds for the other form-bound endpoints below.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйRegisterScript_V5")]
    [ProducesResponseType<Envelope<int>>(200)]
    [ProducesResponseType<Envelope<int>>(400)]
    [ProducesResponseType<Envelope<int>>(404)]
    [HttpPost("scripts")]
    public async Task<ActionResult<Envelope<int>>> RegisterScript([FromForm] RegisterScriptDto item)
    {
        var (statusCode, response) = await _gssFacade.RegisterScriptAsync_V4(item);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<int>>(200)]
    [ProducesResponseType<Envelope<int>>(400)]
    [ProducesResponseType<Envelope<int>>(404)]
    [HttpPost("scripts")]
    public async Task<ActionResult<Envelope<int>>> RegisterScript_V5([FromForm] RegisterScriptDto_V5 item)
    {
        var (statusCode, response) = await _gssFacade.RegisterScriptAsync_V5(item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The success envelope carries a Guid, but the 400 and 404 responses are declared as a plain
    /// Envelope without a result.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйReplaceScript_V5")]
    [ProducesResponseType<Envelope<Guid>>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPut("scripts/{id:int}")]
    public async Task<ActionResult<Envelope<Guid>>> ReplaceScript(int id, [FromForm] ReplaceScriptDto item)
    {
        var (statusCode, response) = await _gssFacade.ReplaceScriptAsync_V4(id, item);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<Guid>>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPut("scripts/{id:int}")]
    public async Task<ActionResult<Envelope<Guid>>> ReplaceScript_V5(int id, [FromForm] ReplaceScriptDto_V5 item)
    {
        var (statusCode, response) = await _gssFacade.ReplaceScriptAsync_V5(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// PATCH on scripts/{id} targets a partial update, while PUT on the same template is handled by
    /// ReplaceScript with form data.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйUpdateScript_V5")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPatch("scripts/{id:int}")]
    public async Task<ActionResult<Envelope>> UpdateScript(int id, UpdateScriptDto item)
    {
        var (statusCode, response) = await _gssFacade.UpdateScriptAsync_V4(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Unlike the legacy PATCH, the V5 variant also declares a 400 response.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPatch("scripts/{id:int}")]
    public async Task<ActionResult<Envelope>> UpdateScript_V5(int id, UpdateScriptDto_V5 item)
    {
        var (statusCode, response) = await _gssFacade.UpdateScriptAsync_V5(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Not version-mapped, so both versions use it. The literal suffix main-file-path keeps it
    /// apart from PATCH scripts/{id}.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPatch("scripts/{id:int}/main-file-path")]
    public async Task<ActionResult<Envelope>> UpdateMainFilePath(int id, UpdateScriptMainFilePathDto item)
    {
        var (statusCode, response) = await _gssFacade.UpdateMainFilePathAsync(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The legacy and V5 deletes share the verb and template, and MapToApiVersion picks one per
    /// request version.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйDeleteScript_V5")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpDelete("scripts/{id:int}")]
    public async Task<ActionResult<Envelope>> DeleteScript(int id)
    {
        var (statusCode, response) = await _gssFacade.DeleteScriptAsync_V4(id);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpDelete("scripts/{id:int}")]
    public async Task<ActionResult<Envelope>> DeleteScript_V5(int id)
    {
        var (statusCode, response) = await _gssFacade.DeleteScriptAsync_V5(id);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйGetScripts_V5")]
    [ProducesResponseType<Envelope<IEnumerable<ScriptDto>>>(200)]
    [HttpGet("scripts")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptDto>>>> GetScripts()
    {
        var (statusCode, response) = await _gssFacade.GetScriptsAsync_V4();
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Same optional workArea filter as GetScriptTypes_V5, passed through as null when absent.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<IEnumerable<ScriptDto_V5>>>(200)]
    [HttpGet("scripts")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptDto_V5>>>> GetScripts_V5(ScriptWorkAreas? workArea = null)
    {
        var (statusCode, response) = await _gssFacade.GetScriptsAsync_V5(workArea);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// GET scripts/{id:int} and GET scripts/{folderGuid:Guid} share one template shape, and the
    /// constraints choose between them. scripts/42 reaches this action, while a Guid-formatted
    /// segment reaches GetScriptByFolderGuid.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйGetScriptById_V5")]
    [ProducesResponseType<Envelope<ScriptDto>>(200)]
    [ProducesResponseType<Envelope<ScriptDto>>(404)]
    [HttpGet("scripts/{id:int}")]
    public async Task<ActionResult<Envelope<ScriptDto>>> GetScriptById(int id)
    {
        var (statusCode, response) = await _gssFacade.GetScriptByIdAsync_V4(id);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(200)]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(404)]
    [HttpGet("scripts/{id:int}")]
    public async Task<ActionResult<Envelope<ScriptDto_V5>>> GetScriptById_V5(int id)
    {
        var (statusCode, response) = await _gssFacade.GetScriptByIdAsync_V5(id);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Guid constraint counterpart of GetScriptById. A segment that is neither an int nor a Guid
    /// matches neither route.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйGetScriptByFolderGuid_V5")]
    [ProducesResponseType<Envelope<ScriptDto>>(200)]
    [ProducesResponseType<Envelope<ScriptDto>>(404)]
    [HttpGet("scripts/{folderGuid:Guid}")]
    public async Task<ActionResult<Envelope<ScriptDto>>> GetScriptByFolderGuid(Guid folderGuid)
    {
        var (statusCode, response) = await _gssFacade.GetScriptByFolderGuidAsync_V4(folderGuid);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(200)]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(404)]
    [HttpGet("scripts/{folderGuid:Guid}")]
    public async Task<ActionResult<Envelope<ScriptDto_V5>>> GetScriptByFolderGuid_V5(Guid folderGuid)
    {
        var (statusCode, response) = await _gssFacade.GetScriptByFolderGuidAsync_V5(folderGuid);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Exists only in 5.0. The literal segment by-workflow-definition keeps this template from
    /// clashing with scripts/{id} and scripts/{folderGuid}, and the id is taken as an unconstrained
    /// string.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(200)]
    [ProducesResponseType<Envelope<ScriptDto_V5>>(404)]
    [HttpGet("scripts/by-workflow-definition/{workflowDefinitionId}")]
    public async Task<ActionResult<Envelope<ScriptDto_V5>>> GetByWorkflowDefinitionId([FromRoute] string workflowDefinitionId)
    {
        var (statusCode, response) = await _gssFacade.GetByWorkflowDefinitionId(workflowDefinitionId);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Returns raw bytes on success rather than an envelope, which is why the return type is
    /// IActionResult.
    /// </summary>
    [ProducesResponseType<FileStreamResult>(200)]
    [ProducesResponseType<Envelope>(404)]
    [HttpGet("scripts/{id:int}/download")]
    public async Task<IActionResult> DownloadScriptArchive(int id)
    {
        var (statusCode, response) = await _gssFacade.DownloadScriptArchiveAsync(id);

        // On failure the facade's error becomes an ordinary error envelope with the facade's
        // status code, so clients see the same error shape as on other endpoints.
        if (response.HasError)
            return StatusCode(statusCode, response.ConvertToErrorEnvelope());

        // Result is only read after HasError has been ruled out; it holds the stream and the name
        // the client should save it under.
        var (stream, archiveName) = response.Result;
        // FileStreamResult disposes the stream once the response is written. FileDownloadName sets
        // a Content-Disposition attachment header. EnableRangeProcessing lets clients request byte
        // ranges and receive 206 partial responses.
        return new FileStreamResult(stream, "application/octet-stream")
        {
            FileDownloadName = archiveName,
            EnableRangeProcessing = true
        };
    }

    /// <summary>
    /// Legacy run of a registered script. RunScript_V5 accepts the same RunScriptDto but calls a
    /// different facade method.
    /// </summary>
    [MapToApiVersion("4.0")]
    [Obsolete("ИспользуйRunScript_V5")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPost("scripts/{id:int}/run")]
    public async Task<ActionResult<Envelope>> RunScript(int id, RunScriptDto item)
    {
        var (statusCode, response) = await _gssFacade.RunScriptAsync_V4(id, item);
        return StatusCode(statusCode, response);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPost("scripts/{id:int}/run")]
    public async Task<ActionResult<Envelope>> RunScript_V5(int id, RunScriptDto item)
    {
        var (statusCode, response) = await _gssFacade.RunScriptAsync_V5(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Not version-mapped. It runs a script supplied in the form data, not one looked up by id.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPost("scripts/run-on-the-fly")]
    public async Task<ActionResult<Envelope>> RunScriptOnTheFly([FromForm] RunScriptOnTheFlyDto item)
    {
        var (statusCode, response) = await _gssFacade.RunScriptOnTheFlyAsync(item);
        return StatusCode(statusCode, response);
    }

    #endregion

    #region ScriptFolder

    /// <summary>
    /// Returns the folder's structure as an ArchiveFolderDto for the given Guid.
    /// </summary>
    [ProducesResponseType<Envelope<ArchiveFolderDto>>(200)]
    [ProducesResponseType<Envelope<ArchiveFolderDto>>(404)]
    [HttpGet("script-folders/{guid:Guid}")]
    public async Task<ActionResult<Envelope<ArchiveFolderDto>>> GetScriptFolderStructure(Guid guid)
    {
        var (statusCode, response) = await _gssFacade.GetScriptFolderStructureAsync(guid);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// {*path} is a catch-all parameter, so it captures the rest of the URL including slashes. For
    /// example, script-folders/{guid}/files/src/lib/a.py gives path "src/lib/a.py".
    /// </summary>
    [ProducesResponseType<FileStreamResult>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpGet("script-folders/{guid:Guid}/files/{*path}")]
    public async Task<IActionResult> DownloadScriptFolderFile(Guid guid, string path)
    {
        // The facade receives the path exactly as routing extracted it; this action does no checks
        // of its own.
        var (statusCode, response) = await _gssFacade.DownloadScriptFolderFileAsync(guid, path);

        if (response.HasError)
            return StatusCode(statusCode, response.ConvertToErrorEnvelope());

        var (stream, fileName) = response.Result;
        return new FileStreamResult(stream, "application/octet-stream")
        {
            FileDownloadName = fileName,
            EnableRangeProcessing = true
        };
    }

    /// <summary>
    /// Same shape as DownloadScriptFolderFile, but the catch-all names a directory. The facade
    /// supplies both the stream and the file name sent to the client.
    /// </summary>
    [ProducesResponseType<FileStreamResult>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpGet("script-folders/{guid:Guid}/directories/{*path}")]
    public async Task<IActionResult> DownloadScriptFolderDirectory(Guid guid, string path)
    {
        var (statusCode, response) = await _gssFacade.DownloadScriptFolderDirectoryAsync(guid, path);

        // Error handling matches the other download endpoints: an error envelope with the facade's
        // status code and no file body.
        if (response.HasError)
            return StatusCode(statusCode, response.ConvertToErrorEnvelope());

        var (stream, fileName) = response.Result;
        return new FileStreamResult(stream, "application/octet-stream")
        {
            FileDownloadName = fileName,
            EnableRangeProcessing = true
        };
    }

    /// <summary>
    /// Creates an entry inside the folder identified by guid. The details come from form data, and
    /// 409 is among the declared outcomes.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPost("script-folders/{guid:Guid}/directory")]
    public async Task<ActionResult<Envelope>> CreateArchiveDirectory(Guid guid, [FromForm] CreateArchiveDirectoryDto item)
    {
        var (statusCode, response) = await _gssFacade.CreateArchiveDirectoryAsync(guid, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// File counterpart of CreateArchiveDirectory, also bound from form data.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPost("script-folders/{guid:Guid}/file")]
    public async Task<ActionResult<Envelope>> CreateArchiveFile(Guid guid, [FromForm] CreateArchiveFileDto item)
    {
        var (statusCode, response) = await _gssFacade.CreateArchiveFileAsync(guid, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Shares its template with GET and DELETE on directories/{*path}; only the HTTP method picks
    /// the action. The catch-all path and the form DTO are passed on together.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPut("script-folders/{guid:Guid}/directories/{*path}")]
    public async Task<ActionResult<Envelope>> UpdateArchiveDirectory(Guid guid, string path, [FromForm] UpdateArchiveDirectoryDto item)
    {
        var (statusCode, response) = await _gssFacade.UpdateArchiveDirectoryAsync(guid, path, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Same pattern for files: the catch-all path selects the file and the form DTO carries the
    /// update.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [ProducesResponseType<Envelope>(409)]
    [HttpPut("script-folders/{guid:Guid}/files/{*path}")]
    public async Task<ActionResult<Envelope>> UpdateArchiveFile(Guid guid, string path, [FromForm] UpdateArchiveFileDto item)
    {
        var (statusCode, response) = await _gssFacade.UpdateArchiveFileAsync(guid, path, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// DELETE on the catch-all directory path. Like every folder route it is not version-mapped.
    /// </summary>
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpDelete("script-folders/{guid:Guid}/directories/{*path}")]
    public async Task<ActionResult<Envelope>> DeleteArchiveDirectory(Guid guid, string path)
    {
        var (statusCode, response) = await _gssFacade.DeleteArchiveDirectoryAsync(guid, path);
        return StatusCode(statusCode, response);
    }

    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(404)]
    [HttpDelete("script-folders/{guid:Guid}/files/{*path}")]
    public async Task<ActionResult<Envelope>> DeleteArchiveFile(Guid guid, string path)
    {
        var (statusCode, response) = await _gssFacade.DeleteArchiveFileAsync(guid, path);
        return StatusCode(statusCode, response);
    }

    #endregion

    #region ScriptService

    /// <summary>
    /// Reports the service's health through the usual envelope and status code from the facade.
    /// </summary>
    [ProducesResponseType<Envelope<GSSHealthCheckDto>>(200)]
    [HttpGet("service/health-check")]
    public async Task<ActionResult<Envelope<GSSHealthCheckDto>>> GSSHealthCheck()
    {
        var (statusCode, response) = await _gssFacade.HealthCheck();
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// The only synchronous action. It returns a bare string through Ok, so it always answers 200
    /// and never wraps its value in an envelope.
    /// </summary>
    [ProducesResponseType<string>(200)]
    [HttpGet("service/url")]
    public ActionResult<string> GetGlobalScriptServiceUrl()
    {
        var url = _gssFacade.GetGlobalScriptServiceUrl();
        return Ok(url);
    }

    [ProducesResponseType<Envelope<IEnumerable<ScriptMainFileDto>>>(200)]
    [ProducesResponseType<Envelope>(404)]
    [HttpGet("scripts/{id:int}/main-files")]
    public async Task<ActionResult<Envelope<IEnumerable<ScriptMainFileDto>>>> GetScriptMainFiles(int id)
    {
        var (statusCode, response) = await _gssFacade.GetScriptMainFiles(id);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Version 5.0 only. Starts an interactive run of script id, and its declared outcomes include
    /// 403.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<Guid>>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(403)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPost("scripts/{id:int}/run-interactive")]
    public async Task<ActionResult<Envelope<Guid>>> RunScriptInteractive(int id, RunInteractiveScriptInputDto item)
    {
        var (statusCode, response) = await _gssFacade.RunScriptInteractiveAsync(id, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Looks up the status of a batch by its Guid from the route.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<BatchStatusDto>>(200)]
    [HttpGet("batches/{batchGuid:guid}")]
    public async Task<ActionResult<Envelope<BatchStatusDto>>> GetScriptBatchStatus([FromRoute] Guid batchGuid)
    {
        var (statusCode, response) = await _gssFacade.GetScriptBatchStatus(batchGuid);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// callbackServerAddress binds from the query string and is passed to the facade without checks
    /// here.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(403)]
    [HttpGet("interactions/active")]
    public async Task<ActionResult<Envelope<IReadOnlyList<ActiveInteractiveScriptRunDto>>>> GetActiveInteractions(string callbackServerAddress)
    {
        var (statusCode, response) = await _gssFacade.GetActiveInteractionsAsync(callbackServerAddress);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// Both Guids come from the route; the answer payload comes from the request body.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<Envelope>(200)]
    [ProducesResponseType<Envelope>(400)]
    [ProducesResponseType<Envelope>(403)]
    [ProducesResponseType<Envelope>(404)]
    [HttpPost("interactions/by-batches/{batchGuid:guid}/interaction-requests/{interactionGuid:guid}")]
    public async Task<ActionResult<Envelope>> AnswerInteraction([FromRoute] Guid batchGuid, [FromRoute] Guid interactionGuid, InteractiveScriptAnswerInputDto item)
    {
        var (statusCode, response) = await _gssFacade.AnswerInteractionAsync(batchGuid, interactionGuid, item);
        return StatusCode(statusCode, response);
    }

    /// <summary>
    /// ApiExplorerSettings hides this action from generated API documentation, but it stays
    /// routable for any caller that knows the URL.
    /// </summary>
    [MapToApiVersion("5.0")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [HttpPost("service/interactions/{batchGuid:guid}")]
    public async Task<IActionResult> ReceiveInteraction(Guid batchGuid, InteractiveScriptRequestDto item)
    {
        // The header check runs before anything is sent, so a rejected request never reaches hub
        // clients.
        if (!ClientAuthorized())
        {
            const int statusCode = StatusCodes.Status403Forbidden;
            const string errorCode = "client.is.not.authorized";
            const string errorMessage = "Доступ запрещён, так как текущий пользователь не прошёл авторизацию";
            // Rejection uses a fixed error code and message in an Envelope<string> with status
            // 403, which is the shape other endpoints use for errors.
            return StatusCode(statusCode, Envelope<string>.Create(errorCode, errorMessage));
        }

        // Only connections in the batch's group, named by InteractiveScriptsHub.GetRunGroupName,
        // get the "InteractionRequested" message with item as payload; clients listen for that
        // exact method name. SendAsync does not wait for any client to reply, and if the group is
        // empty the endpoint still returns 200.
        await _interactiveScriptsHub.Clients.Group(InteractiveScriptsHub.GetRunGroupName(batchGuid)).SendAsync("InteractionRequested", item);
        return Ok();
    }

    #endregion

    /// <summary>
    /// Returns true only when all three checks pass: the header is present, its first value parses
    /// as a Guid, and that Guid equals _callbackClientId.
    /// </summary>
    private bool ClientAuthorized()
    {
        // A missing header fails at once.
        if (!HttpContext.Request.Headers.TryGetValue(CLIENT_ID_HEADER_NAME, out StringValues value))
            return false;

        // If the header is sent more than once, only the first value is used. A value such as
        // "abc", or no value at all, fails to parse and returns false.
        if (!Guid.TryParse(value.FirstOrDefault(), out Guid guid))
            return false;

        // A well-formed Guid is still refused unless it equals the fixed callback id.
        if (guid != _callbackClientId)
            return false;

        return true;
    }
}
