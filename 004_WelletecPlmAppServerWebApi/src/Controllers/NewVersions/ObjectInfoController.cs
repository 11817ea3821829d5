/*
 * Serves API version 2.0 object-info endpoints by extending the service-contract ObjectInfo
 * controller and adding actions of its own. Each action passes its request values to the inherited
 * _objectInfoSystem, reads the reply into DTOs with ReadToEnumerable and builds a list before
 * returning it. All four spec-info actions share one post-processing step: a DTO that carries raw
 * SpecInfoBytes has them decoded as UTF-8 into SpecInfo. CheckUniqueNames works differently and
 * calls the system once for each requested type/product pair, grouping the results per pair.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ObjectInfo;

/// <summary>
/// The route template and ApiVersion together yield paths such as
/// api/v2/ObjectInfo/check-unique-names.
/// </summary>
[Route("api/v{version:apiVersion}/ObjectInfo")]
[ApiVersion("2.0")]
public class ObjectInfoControllerV2 : Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ObjectInfoController
{
    /// <summary>
    /// Both contracts go to the base constructor, but the actions here use only the inherited
    /// _objectInfoSystem.
    /// </summary>
    public ObjectInfoControllerV2(IObjectInfoContract objectInfoSystem, IObjectSearchContract objectSearchSystem) : base(objectInfoSystem, objectSearchSystem) { }

    /// <summary>
    /// Each ObjectsData entry costs one CheckUniqueName call, so five entries mean five calls. The
    /// output keeps the input order, and a repeated type/product pair is queried and returned
    /// again.
    /// </summary>
    [HttpPost("check-unique-names")]
    [ProducesResponseType(typeof(IEnumerable<ObjectUniqueNamesGroupDto>), StatusCodes.Status200OK)]
    public IEnumerable<ObjectUniqueNamesGroupDto> CheckUniqueNames(
        [FromBody] CheckUniqueNamesInputDto objectParams)
    {
        // Select throws ArgumentNullException if ObjectsData is null. The inner ToList reads each
        // pair's versions while its group is built. The outer ToList runs every query before the
        // method returns.
        return objectParams.ObjectsData
            .Select(od => new ObjectUniqueNamesGroupDto
            { 
                TypeName = od.TypeName, 
                ProductName = od.ProductName, 
                ObjectVersions  = _objectInfoSystem.CheckUniqueName(od.TypeName, od.ProductName).ReadToEnumerable<CheckUniqueNameOutputDto>().ToList()
            }).ToList();
    }

    /// <summary>
    /// Получить информацию для генерации имени объекта по масиву идентификаторов его версий
    /// </summary>
    /// <param name="consumer">Приложение-потребитель</param>
    /// <param name="ids">Массив идентификаторов версий</param>
    /// 
    /// <response code="200">Успешное выполнение. Возвращаемый ответ соответствует типу                     <br/><b>IEnumerable[GetSpecInfoForVersionsOutputDto]</b></response>
    /// <response code="500">Внутренняя ошибка сервера</response>
    [HttpGet("get-spec-info-for-versions")]
    public ActionResult<IEnumerable<GetSpecInfoForVersionsOutputDto>> GetSpecInfoForVersions(string consumer, [FromQuery] int[] ids)
    {
        // consumer and ids are passed through unchanged. The ids array binds from repeated query
        // keys, so ?ids=3&ids=7 gives [3, 7].
        var result = _objectInfoSystem.GetSpecInfoForVersions(consumer, ids)
            .ReadToEnumerable<GetSpecInfoForVersionsOutputDto>().Select(dto =>
                                                                        {
                // Only non-null bytes are decoded, for example 0x41 0x42 becomes "AB". A DTO
                // without bytes keeps whatever SpecInfo the reader gave it.
                if (dto.SpecInfoBytes is not null)
                    dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
                                                                            // The lambda changes and returns the same DTO, so
                                                                            // Select is used only for this side effect. ToList
                                                                            // makes the decoding happen here, before Ok runs.
                                                                            return dto;
                                                                        }).ToList();

        // Ok wraps the fully built list in a 200 response.
        return Ok(result);

    }

    /// <summary>
    /// Получить информацию для генерации имени объекта по масиву идентификаторов связей
    /// </summary>
    /// <param name="consumer">Приложение-потребитель</param>
    /// <param name="ids">Массив идентификаторов связей</param>
    /// 
    /// <response code="200">Успешное выполнение. Возвращаемый ответ соответствует типу                     <br/><b>IEnumerable[GetSpecInfoForLinksOutputDto]</b></response>
    /// <response code="500">Внутренняя ошибка сервера</response>
    [HttpGet("get-spec-info-for-links")]
    public ActionResult<IEnumerable<GetSpecInfoForLinksOutputDto>> GetSpecInfoForLinks(string consumer, [FromQuery] int[] ids)
    {
        // Works the same way as GetSpecInfoForVersions but with link ids and the link DTO type.
        var result = _objectInfoSystem.GetSpecInfoForLinks(consumer, ids)
            .ReadToEnumerable<GetSpecInfoForLinksOutputDto>().Select(dto =>
                                                                         {
                                                                             // Decodes SpecInfoBytes as UTF-8 into SpecInfo,
                                                                             // leaving DTOs with null bytes unchanged.
                                                                             if (dto.SpecInfoBytes is not null)
                                                                                 dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
                                                                             return dto;
                                                                         }).ToList();

        return Ok(result);

    }

    /// <summary>
    /// Получить информацию для генерации имени объекта по масиву идентификаторов мастеров
    /// </summary>
    /// <param name="consumer">Приложение-потребитель</param>
    /// <param name="ids">Массив идентификаторов мастеров</param>
    /// 
    /// <response code="200">Успешное выполнение. Возвращаемый ответ соответствует типу                     <br/><b>IEnumerable[GetSpecInfoForMainByIdsOutputDto]</b></response>
    /// <response code="500">Внутренняя ошибка сервера</response>
    [HttpGet("get-spec-info-for-main-by-ids")]
    public ActionResult<IEnumerable<GetSpecInfoForMainByIdsOutputDto>> GetSpecInfoForMainByIds(string consumer, [FromQuery] int[] ids)
    {
        // Works the same way as the other spec-info reads but keyed by main ids.
        var result = _objectInfoSystem.GetSpecInfoForMainByIds(consumer, ids)
            .ReadToEnumerable<GetSpecInfoForMainByIdsOutputDto>().Select(dto =>
                                                                         {
                                                                             // Decodes SpecInfoBytes as UTF-8 into SpecInfo,
                                                                             // leaving DTOs with null bytes unchanged.
                                                                             if (dto.SpecInfoBytes is not null)
                                                                                 dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
                                                                             return dto;
                                                                         }).ToList();

        return Ok(result);

    }

    /// <summary>
    /// Получить информацию для генерации имени объекта по пробам - идентификатор типа и ключевой атрибут
    /// </summary>
    /// <param name="objectParams">Тип и ключевые атрибуты</param>
    /// 
    /// <response code="200">Успешное выполнение. Возвращаемый ответ соответствует типу                     <br/><b>IEnumerable[GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto]</b></response>
    /// <response code="500">Внутренняя ошибка сервера</response>
    [HttpPost("get-spec-info-for-main-by-type-id-and-key-attr")]
    public ActionResult<IEnumerable<GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto>> GetSpecInfoForMainByTypeIdAndKeyAttr(
        [FromBody] GetSpecInfoForMainByTypeIdAndKeyAttrInputDto objectParams)
    {
        // Each Mains entry becomes a two-element object array in positional order, type id first
        // and key attribute second. For example, IdType 5 with KeyAttribute "A-1" becomes {5,
        // "A-1"}. The rows are passed together with objectParams.Consumer.
        var result = _objectInfoSystem.GetSpecInfoForMainByTypeIdAndKeyAttr(objectParams.Consumer,
                objectParams.Mains
                    .Select(i => new object[]
                    {
                        i.IdType,
                        i.KeyAttribute
                    }).ToArray())
            .ReadToEnumerable<GetSpecInfoForMainByTypeIdAndKeyAttrOutputDto>().Select(dto =>
                                                                                          {
                                                                                              // Decodes SpecInfoBytes as UTF-8 into SpecInfo,
                                                                                              // leaving DTOs with null bytes unchanged.
                                                                                              if (dto.SpecInfoBytes is not null)
                                                                                                  dto.SpecInfo = System.Text.Encoding.UTF8.GetString(dto.SpecInfoBytes);
                                                                                              return dto;
                                                                                          }).ToList();

        return Ok(result);

    }
}
