using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы поиска объектов
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class ObjectSearchController : ApiController
{
    private readonly IObjectSearchContract _objectSearchSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="objectSearchSystem"></param>
    public ObjectSearchController(IObjectSearchContract objectSearchSystem)
    {
        _objectSearchSystem = objectSearchSystem;
    }

    /// <summary>
    /// P4416
    /// Выполняет поиск объектов в заданном контексте по схеме поиска
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [TestCoverage]
    [HttpPost("find-objects-in-context-2")]
    public IEnumerable<FindObjectsInContext2OutputDto> FindObjectsInContext2([FromBody] FindObjectsInContext2InputDto objectParams)
    {
        // The result is returned lazily, so reading it happens while the response is serialized,
        // not inside this method.
        return _objectSearchSystem
            .FindObjectsInContext2(objectParams.Context, objectParams.SchemeSearch, objectParams.Parameter)
            .ReadToEnumerable<FindObjectsInContext2OutputDto>();
    }

    /// <summary>
    /// P4369
    /// Простой расширенный поиск объектов в системе
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("find-objects-simple")]
    public IEnumerable<FindObjectsSimpleOutputDto> FindObjectsSimple([FromBody] FindObjectsSimpleInputDto objectParams)
    {
        // Search text, options, attributes, context and types are forwarded in the contract's
        // positional order.
        return _objectSearchSystem
            .FindObjectsSimple(
            objectParams.SearchText,
            objectParams.Options,
            objectParams.Attributes,
            objectParams.Context,
            objectParams.Types)
            .ReadToEnumerable<FindObjectsSimpleOutputDto>();
    }
}
