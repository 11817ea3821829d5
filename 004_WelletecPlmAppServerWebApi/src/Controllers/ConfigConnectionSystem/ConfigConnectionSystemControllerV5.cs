/*
 * Exposes API version 5.0 endpoints that read and change database settings through the injected
 * connection contract. The GET action checks the requested settings group and returns 422 with the
 * validator's error on failure. Otherwise it sends the group's integer value to the contract and
 * maps the result to DTOs. The PATCH action first asks the contract whether the named setting may
 * be changed, then either writes it or returns 404 with the contract's error text.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.ConfigConnectionSystem;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfigConnectionSystem;

[Tags("ConfigConnectionSystem")]
[Route("api/v{version:apiVersion}/ConfigConnectionSystem")]
[ApiVersion("5.0")]
public class ConfigConnectionSystemControllerV5 : ApiController
{
    private readonly IConnectionContract _connectionContract;

    public ConfigConnectionSystemControllerV5(IConnectionContract connectionContract)
    {
        _connectionContract = connectionContract;
    }

    /// <summary>
    /// Возвращает параметры базы данных по указанной группе 
    /// </summary>
    [ProducesResponseType<IEnumerable<GetCurrentDatabaseSettingsOutputDto>>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status422UnprocessableEntity)]
    [HttpGet("database/settings")]
    public ActionResult<IEnumerable<GetCurrentDatabaseSettingsOutputDto>> GetCurrentDatabaseSettings(DatabaseSettingsGroups databaseSettingsGroup)
    {
        // Any integer can bind to an enum parameter, including values outside its declared
        // members, so this result decides whether the request goes on.
        var isGroupEnumValid = EnumValidator.CheckEnum(databaseSettingsGroup);

        if (isGroupEnumValid.IsFailure)
        {
            return UnprocessableEntity(isGroupEnumValid.Error);
        }

        // ToList materializes the DTOs inside the action, before Ok wraps them.
        var getCurrentDatabaseSettingsOutputDtos = _connectionContract.GetDatabaseProperties((int)databaseSettingsGroup)
            .ReadToEnumerable<GetCurrentDatabaseSettingsOutputDto>(true)
            .ToList();
        
        return Ok(getCurrentDatabaseSettingsOutputDtos);
    }

    /// <summary>
    /// Устанавливает параметр цифровой подписи базы данных по указанному имени
    /// </summary>
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpPatch("database/settings/digital-signature/{name}")]
    public IActionResult SetSignSettings([FromRoute] string name, SetSignSettingsInputDto item)
    {
        // The out error is only used when this returns false.
        var canSetSettings = _connectionContract.CanSetSignSettings(name, out var error);

        if (canSetSettings)
        {
            // The boolean is stored as the string "1" for true and "0" for false.
            _connectionContract.SetSignSettings(name, item.Value ? "1" : "0");
        }
        else
        {
            return NotFound(error);
        }

        return Ok();
    }
}
