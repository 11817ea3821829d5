/*
 * Serves user-defined business-process attributes over HTTP: create, update, delete and list, each
 * passed straight to the injected IBProcAttributeMetaDataContract. The same routes answer for API
 * versions 3.0, 4.0 and 5.0. Each action takes its arguments from the route id or the input DTO
 * and converts the attribute type enum to int for the contract. It then wraps the contract's
 * result in a 200 response, with no validation or error mapping here, so contract exceptions reach
 * the caller unchanged.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.BPAttributeMetaData;

[Tags("BPAttributeMetaData")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/BPAttributeMetaData")]
public sealed class BPAttributeMetaDataControllerV3 : ApiController
{
    /// <summary>
    /// Контракт пользовательских атрибутов
    /// </summary>
    private readonly IBProcAttributeMetaDataContract _bProcAttributeMetaDataContract;

    public BPAttributeMetaDataControllerV3(IBProcAttributeMetaDataContract bProcAttributeMetaDataContract)
    {
        _bProcAttributeMetaDataContract = bProcAttributeMetaDataContract;
    }

    /// <summary>
    /// Создание нового пользовательского атрибута
    /// </summary>
    [HttpPost("attributes/create")]
    public ActionResult<int> NewBProcAttribute(NewBProcAttributeInputDto objectParams)
    {
        // The attribute type is sent as its underlying int, so the numeric values of the DTO's
        // AttrType enum must match what the contract expects. Whatever the contract returns goes
        // back as the 200 body.
        var result = _bProcAttributeMetaDataContract.NewBProcAttribute(objectParams.Name,
            (int)objectParams.AttrType,
            objectParams.List, objectParams.OnlyListItems);
        return Ok(result);
    }

    /// <summary>
    /// Сохранение изменений в пользовательском атрибуте
    /// </summary>
    [HttpPut("attributes/{id:int}/update")]
    public ActionResult UpdateBProcAttribute(int id, UpdateBProcAttributeInputDto objectParams)
    {
        // Update uses the same int encoding of the attribute type as create. The attribute id
        // comes from the route, not the body.
        _bProcAttributeMetaDataContract.UpdateBProcAttribute(id, objectParams.Name, (int)objectParams.AttrType,
            objectParams.List, objectParams.OnlyListItems);
        return Ok();
    }

    /// <summary>
    /// Удаление пользовательского атрибута
    /// </summary>
    [HttpDelete("attributes/{id:int}/delete")]
    public ActionResult DeleteBProcAttribute(int id)
    {
        _bProcAttributeMetaDataContract.DeleteBProcAttribute(id);
        return Ok();
    }

    /// <summary>
    /// Получить список пользовательских атрибутов
    /// </summary>
    [HttpGet("attributes")]
    public ActionResult<IEnumerable<GetBProcAttributesOutputDto>> GetBProcAttributes()
    {
        // ReadToEnumerable maps the contract's result rows onto the output DTO, and ToList turns
        // them into a list inside the action.
        var result = _bProcAttributeMetaDataContract.GetBProcAttributes().ReadToEnumerable<GetBProcAttributesOutputDto>()
            .ToList();
        return Ok(result);
    }
}
