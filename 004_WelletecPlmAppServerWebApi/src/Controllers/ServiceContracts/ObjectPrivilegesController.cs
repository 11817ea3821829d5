/*
 * Exposes object privilege operations over HTTP by forwarding each request to the injected
 * IObjectPrivilegesContract and mapping its results to output DTOs with ReadToEnumerable. The two
 * batch endpoints first turn each input object into a string array with a fixed field order, and
 * the contract receives these rows as a jagged array. The update endpoint passes its DTO fields
 * positionally and returns an empty 200.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы работы с правами доступа для объектов
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class ObjectPrivilegesController : ApiController
{
    /// <summary>
    /// Set once by the constructor, this contract instance is the only collaborator every action
    /// calls.
    /// </summary>
    private readonly IObjectPrivilegesContract _objectPrivilegesSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="objectPrivilegesSystem"></param>
    public ObjectPrivilegesController(IObjectPrivilegesContract objectPrivilegesSystem)
    {
        _objectPrivilegesSystem = objectPrivilegesSystem;
    }

    /// <summary>
    /// P3489
    /// Возвращает информацию о привилегиях объектов
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-versions-privileges-2")]
    public IEnumerable<GetInfoAboutVersionsPrivileges2OutputDto> GetInfoAboutVersionsPrivileges2(string ids)
    {
        // The ids string is passed through unparsed, and the mapped sequence is returned without
        // ToList, unlike the batch endpoints.
        return _objectPrivilegesSystem
            .GetInfoAboutVersionsPrivileges2(ids)
            .ReadToEnumerable<GetInfoAboutVersionsPrivileges2OutputDto>();
    }

    /// <summary>
    /// P3488
    /// Обновление привилегий объекта у нового владельца
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("up-grant-on-version-2")]
    public IActionResult UpGrantOnVersion2([FromBody] UpGrantOnVersion2InputDto objectParams)
    {
        // The arguments follow the contract's parameter order, so reordering DTO fields here would
        // silently send values to the wrong parameters.
        _objectPrivilegesSystem.UpGrantOnVersion2(
            objectParams.Type,
            objectParams.Product,
            objectParams.Version,
            objectParams.VersionId,
            objectParams.IdSubject,
            objectParams.SubjectType,
            objectParams.Privileges,
            objectParams.Delete);

        // A success carries no body, so a client cannot tell from the response what changed.
        return Ok();
    }

    /// <summary>
    /// P4544
    /// Назначает привилегии на объекты субъекту
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("grant-rights-for-objects-2")]
    [ProducesResponseType(typeof(List<GrantRightsForObjects2OutputDto>), 200)]
    public IActionResult GrantRightsForObjects2([FromBody] GrantRightsForObjects2InputDto objectParams)
    {
        // Each object becomes a four-element row in the order VersionId, SubjectId, SubjectType,
        // Access, each converted with ToString. A null Objects list makes Select throw before the
        // contract is called.
        string[][] pObj = objectParams.Objects.Select(o => new[] { 
                o.VersionId.ToString(), 
                o.SubjectId.ToString(), 
                o.SubjectType.ToString(), 
                o.Access.ToString() 
             })
            .ToArray();

        // ToList builds the full result before Ok, matching the declared List response type.
        var outputDto = _objectPrivilegesSystem
            .GrantRightsForObjects2(pObj)
            .ReadToEnumerable<GrantRightsForObjects2OutputDto>()
            .ToList();

        return Ok(outputDto);
    }

    /// <summary>
    /// P4546
    /// Отзывает привилегии объектов у субъекта
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("revoke-rights-for-objects-2")]
    [ProducesResponseType(typeof(List<RevokeRightsForObjects2OutputDto>), 200)]
    public IActionResult RevokeRightsForObjects2([FromBody] RevokeRightsForObjects2InputDto objectParams)
    {
        // This uses the same row layout as the grant endpoint, minus Access: VersionId, SubjectId,
        // SubjectType.
        string[][] pObj = objectParams.Objects.Select(o => new[] { 
                o.VersionId.ToString(), 
                o.SubjectId.ToString(), 
                o.SubjectType.ToString() 
             })
            .ToArray();

        var outputDto = _objectPrivilegesSystem
            .RevokeRightsForObjects2(pObj)
            .ReadToEnumerable<RevokeRightsForObjects2OutputDto>()
            .ToList();

        return Ok(outputDto);
    }
}
