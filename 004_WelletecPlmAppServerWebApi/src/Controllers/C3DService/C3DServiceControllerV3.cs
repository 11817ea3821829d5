/*
 * Relays C3D model-cache operations to the C3DClient HTTP client: adding and removing models in a
 * workspace, and listing a model's embodiment sets. The client forwards the caller's Authorization
 * header and returns a status code or result object instead of throwing. Each action awaits the
 * client and turns that status into the matching ASP.NET response.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.C3DClient;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Cors;
using Welletec.Plm.AppServer.WebApi.DTO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.C3DService;

[LoodsmanAuthAnonymous]
[Tags("C3DService")]
[EnableCors("AllowC3DCredentials")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/C3DService")]
public sealed class C3DServiceControllerV3 : ApiController
{
    private readonly C3DClient _client;

    public C3DServiceControllerV3(C3DClient client)
    {
        _client = client;
    }

    /// <summary>
    /// Получить модели из кэша в рабочей области
    /// </summary>
    /// <param name="uuid">Идентификатор модели в рабочей области</param>
    /// <param name="request">Параметры модели, которую требуется открыть</param>
    [HttpPost("sessions/workspaces/{uuid:guid}/models")]
    public async Task<IActionResult> AddListModelsToWorkspace([FromRoute] Guid uuid,
        AddListModelsToWorkspaceInputDto request)
    {
        var result = await _client.AddListModelsToWorkspace(HttpContext, request, uuid);

        // The client turns every non-200 upstream reply into NotFound and any exception into
        // InternalServerError. So the fallback arm sees only 500, which is answered with a generic
        // message.
        return result switch
        {
            HttpStatusCode.OK => Ok(),
            HttpStatusCode.NotFound => NotFound(),
            _ => StatusCode((int)result, "Неизвестная ошибка")
        };
    }

    /// <summary>
    /// Удалить модели из кэша в рабочей области
    /// </summary>
    /// <param name="uuid">Идентификатор модели в рабочей области</param>
    /// <param name="request">Параметры моделей, которые требуется удалить</param>
    [HttpDelete("sessions/workspaces/{uuid:guid}/models")]
    public async Task<IActionResult> DelListModelsToWorkspace([FromRoute] Guid uuid,
        DelListModelsToWorkspaceInputDto request)
    {
        var result = await _client.DelListModelsToWorkspace(HttpContext, request, uuid);

        // Same mapping as for adding models: a failed call arrives as 500 and falls through to the
        // generic message.
        return result switch
        {
            HttpStatusCode.OK => Ok(),
            HttpStatusCode.NotFound => NotFound(),
            _ => StatusCode((int)result, "Неизвестная ошибка")
        };
    }

    /// <summary>
    /// Получение списка наборов уточнений для модели
    /// </summary>
    [ProducesResponseType(typeof(EmbodimentNode), 200)]
    [ProducesResponseType(typeof(string), 400)]
    [HttpGet("cache/models/embodiments")]
    public async Task<IActionResult> GetEmbodiments([FromQuery] string store, string path)
    {
        // Both query values are checked before any outbound call. Empty or whitespace input gets a
        // 400 naming the missing value.
        if (string.IsNullOrWhiteSpace(store))
            return BadRequest("Название хранилища модели является обязательным");
        if (string.IsNullOrWhiteSpace(path))
            return BadRequest("Путь до модели в хранилище является обязательным");

        var result = await _client.GetEmbodimentsAsync(HttpContext, store, path);

        // OK carries the deserialized EmbodimentNode. For other statuses the client has stored
        // either the upstream body or the exception message in ErrorMessage. A 500 is returned
        // without that text, while an unlisted code such as 403 keeps the upstream code and its
        // message.
        return result.StatusCode switch
        {
            HttpStatusCode.OK => Ok(result.Data),
            HttpStatusCode.NoContent => NoContent(),
            HttpStatusCode.BadRequest => BadRequest(result.ErrorMessage),
            HttpStatusCode.NotFound => NotFound(result.ErrorMessage),
            HttpStatusCode.InternalServerError => StatusCode(500),
            _ => StatusCode((int)result.StatusCode, result.ErrorMessage ?? "Неизвестная ошибка"),
        };
    }
}
