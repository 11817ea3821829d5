using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.DTO.BPAttributeMetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;

/// <summary>
/// Контроллер сервиса по управлению мета-данными дополнительных атрибутов бизнес-процессов
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("3.0")]

public sealed class BPAttributeMetaDataController : ApiController
{
    private readonly IBProcAttributeMetaDataContract _bProcAttributeMetaDataContract;

    /// <summary>
    /// Конструктор контроллера сервиса по управлению мета-данными дополнительных атрибутов бизнес-процессов
    /// </summary>
    public BPAttributeMetaDataController(IBProcAttributeMetaDataContract bProcAttributeMetaDataContract)
    {
        _bProcAttributeMetaDataContract = bProcAttributeMetaDataContract;
    }

    /// <summary>
    /// Создает дополнительный атрибут бизнес-процесса
    /// </summary>
    /// <param name="objectParams">Параметры описания нового доп.атрибута бизнес-процесса</param>
    /// <returns>Идентификатор созданного доп.атрибута</returns>
    [HttpPost("attributes/create")]
    public ActionResult<int> NewBProcAttribute(NewBProcAttributeInputDto objectParams)
    {
        // AttrType is cast to int for the contract, so the enum's numeric values must stay in step
        // with the codes the contract expects.
        var attrId = _bProcAttributeMetaDataContract.NewBProcAttribute(objectParams.Name
                                                                       , (int)objectParams.AttrType
                                                                       , objectParams.List
                                                                       , objectParams.OnlyListItems);
        return Ok(attrId);
    }

    /// <summary>
    /// Обновляет дополнительный атрибут бизнес-процесса
    /// </summary>
    /// <param name="objectParams">Параметры обновления доп.атрибута бизнес-процесса</param>
    /// <returns>Ничего</returns>
    [HttpPut("attributes/{id:int}/update")]
    public ActionResult UpdateBProcAttribute(UpdateBProcAttributeInputDto objectParams)
    {
        // The id in the route is not bound here; only objectParams.Id is used, so a body id
        // differing from the route id updates the body's attribute.
        _bProcAttributeMetaDataContract.UpdateBProcAttribute(objectParams.Id
                                                             , objectParams.Name
                                                             , (int)objectParams.AttrType
                                                             , objectParams.List
                                                             , objectParams.OnlyListItems);
        return Ok();
    }

    /// <summary>
    /// Удаляет дополнительный атрибут бизнес-процесса
    /// </summary>
    /// <param name="id">Идентификатор удаляемого доп.атрибута</param>
    /// <returns>Ничего</returns>
    [HttpDelete("attributes/{id:int}/delete")]
    public ActionResult DeleteBProcAttribute(int id)
    {
        // Deletion reports 200 with no body whatever the outcome; any failure shows only as an
        // exception from the contract.
        _bProcAttributeMetaDataContract.DeleteBProcAttribute(id);
        return Ok();
    }

    /// <summary>
    /// Возвращает список кратких описаний дополнительных атрибутов бизнес-процессов
    /// </summary>
    /// <returns>Список кратких описаний дополнительных атрибутов бизнес-процессов</returns>
    [HttpGet("attributes")]
    public ActionResult<IEnumerable<GetBProcAttributesOutputDto>> GetBProcAttributes()
    {
        // Returns short descriptions only; an empty set gives an empty list.
        var listOfBProcAttributesInfo = _bProcAttributeMetaDataContract.GetBProcAttributes()
                                                                       .ReadToEnumerable<GetBProcAttributesOutputDto>();
        return Ok(listOfBProcAttributesInfo);
    }
}
