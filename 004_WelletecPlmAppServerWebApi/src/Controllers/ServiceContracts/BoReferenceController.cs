using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.BoReference;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// The [controller] token makes the route api/BoReference, with no version segment.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class BoReferenceController : ApiController
{
    private readonly IBoReferenceContract _boReferenceSystem;

    public BoReferenceController(IBoReferenceContract boReferenceSystem)
    {
        _boReferenceSystem = boReferenceSystem;
    }

    /// <summary>
    /// Конвертации значения измерений
    /// </summary>
    /// <param name="objectParams">value - Значение, которое будет конвертировано</param>
    /// <param name="objectParams">idUnit - Идентификатор единицы измерения</param>
    /// <param name="objectParams">idNewUnit - Необходимая единица измерения</param>
    [TestCoverage]
    [HttpPost("converse-value")]
    public double ConverseValue([FromBody]ConverseValueInputDto objectParams)
    {
        // Value, IdUnit and IdNewUnit go from the body to the contract unchecked, so null unit ids
        // reach it as null.
        return (double)_boReferenceSystem.ConverseValue(objectParams.Value, objectParams.IdUnit, objectParams.IdNewUnit);
    }

    /// <summary>
    /// Получения списка единиц измерений
    /// </summary>
    /// <param name="idMeasure">Id типа единицы измерений</param>
    [TestCoverage]
    [HttpGet("get-m-unit-list")]
    public IEnumerable<GetMUnitListOutputDto> GetMUnitList(string? idMeasure)
    {
        // idMeasure is optional; when the query omits it, null is passed to GetMUnitList. Rows
        // become DTOs by the column names in their Column attributes.
        return _boReferenceSystem.GetMUnitList(idMeasure).ReadToEnumerable<GetMUnitListOutputDto>();
    }
    
    /// <summary>
    /// Синхронизация данных по объекту Базы Знаний
    /// </summary>
    /// <param name="objectParams">typeName</param>
    /// <param name="objectParams">productName</param>
    /// <param name="objectParams">versionNumber</param> 
    /// <param name="objectParams">idVersion</param>
    /// <param name="objectParams">params</param>
    [HttpPost("sync-bo-data")]
    public string SyncBOData([FromBody]SyncBODataInputDto objectParams)
    {
        // Fields go to SyncBOData in this fixed order: type, product, version number, version id,
        // then Params. The result is cast to string.
        return (string)_boReferenceSystem.SyncBOData(objectParams.TypeName, objectParams.ProductName, objectParams.VersionNumber, objectParams.IdVersion, objectParams.Params);
    }

    /// <summary>
    /// Получение артикула объекта   
    /// </summary>
    /// <param name="typeName">Тип объекта</param>
    /// <param name="location">Путь на объекта</param>
    [HttpGet("get-product-from-bo")]
    public string GetProductFromBO(string typeName, string location)
    {
        // typeName and location are bound from the query string and forwarded unchanged.
        return (string)_boReferenceSystem.GetProductFromBO(typeName, location);
    }

    /// <summary>
    /// Получение превью к объекту ПА
    /// </summary>
    /// <param name="typeName">Тип объекта</param>
    /// <param name="location">Путь на объекта</param> 
    [HttpGet("preview-bo-object")]
    public string PreviewBoObject(string typeName, string location)
    {
        // Unlike GetProductFromBO, this returns the contract's string with no cast.
        return _boReferenceSystem.PreviewBoObject(typeName, location);
    }

    /// <summary>
    /// Получение всех версии объекта
    /// </summary>
    /// <param name="typeName">Тип объекта</param>
    /// <param name="location">Путь на объекта</param>  
    [HttpGet("get-bo-versions")]
    public IEnumerable<GetBOVersionsOutputDto> GetBOVersions(string typeName, string location)
    {
        // Each row becomes one GetBOVersionsOutputDto, mapped by its _ID_VERSION, _PRODUCT,
        // _VERSION and _LOCKID columns.
        return _boReferenceSystem.GetBOVersions(typeName, location).ReadToEnumerable<GetBOVersionsOutputDto>();
    }
}
