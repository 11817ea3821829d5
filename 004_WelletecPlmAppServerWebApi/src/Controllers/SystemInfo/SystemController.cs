/*
 * Serves a version-neutral GET at api/description that reports this server's configured
 * identifier, the application version and a fixed product id. When the description options hold no
 * identifier, it answers with a 500 problem instead.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Configuration.ApplicationInfo;
using Welletec.Plm.AppServer.WebApi.Controllers.SystemInfo.Dto;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemInfo;

[LoodsmanAuthAnonymous]
[Tags("System")]
[Route("api")]
[Asp.Versioning.ApiVersionNeutral]
public class SystemController : ApiController
{
    private readonly ServerDescriptionOptions _options;
    private readonly ApplicationInfoProvider _applicationInfoProvider;

    public SystemController(
        ServerDescriptionOptions options,
        ApplicationInfoProvider applicationInfoProvider)
    {
        _options = options;
        _applicationInfoProvider = applicationInfoProvider;
    }

    [ProducesResponseType<ServerDescriptionDto>(StatusCodes.Status200OK)]
    [HttpGet("description")]
    public ActionResult<ServerDescriptionDto> GetServerDescription()
    {
        // An Identifier still equal to Guid.Empty is taken to mean the options were never
        // configured, so the caller gets the problem response rather than a DTO.
        if (_options.Identifier == Guid.Empty)
            return Problem(
                "Настройки описания Сервера Приложений ЛОЦМАН:PLM не заданы.",
                statusCode: StatusCodes.Status500InternalServerError,
                title: "Ошибка конфигурации");

        // The "D" format gives the hyphenated 36-character form. The product id is parsed from a
        // hyphen-less hex string and is the same constant on every call.
        var dto = new ServerDescriptionDto
        {
            Identifier = _options.Identifier.ToString("D"),
            Version = _applicationInfoProvider.Version, // v4.*.*, v5.*.* и т.д. соответственно релизу
            ProductId = new Guid("AD4BD2291559433DBC593ED93AA68CE3") // GUID Драфтинга 3.0
        };

        return Ok(dto);
    }
}
