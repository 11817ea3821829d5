/*
 * Serves the key-attribute counter lookup for API versions 4 and 5. The endpoint checks its query
 * arguments, hands them to `IInternalContract` in string form, and maps the contract's -1 result
 * to 404.
 */
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Internal;

/// <inheritdoc />
[Tags("Internal")]
[ApiVersion("4.0"), ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/Internal")]
public class InternalControllerV4(IInternalContract internalSystem) : ApiController
{
    /// <summary>
    /// The contract returns -1 when it finds no counter or fails. Any other value, including 0, is
    /// returned with 200.
    /// </summary>
    private const int NOT_FOUND_OR_ERROR_RESPONSE_BY_GET_KEY_ATTR_CURRENT_COUNTER = -1;
    private const string KEY_ATTRIBUTE_COUNTER_PLACEHOLDER = "{Counter}";

    private readonly IInternalContract _internalSystem = internalSystem;

    /// <summary>
    /// Получить текущий номер счетчика в маске ключевого атрибута.
    /// </summary>
    [HttpGet("objects/key-attribute-counter")]
    [ProducesResponseType<int>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    public IActionResult GetKeyAttrCurrentCounter([FromQuery] string[] typeNames, string keyAttrMask, bool orderAsc = true)
    {
        // Only an all-blank list is rejected. Blank entries mixed with real names pass this check
        // and are still joined below.
        if (typeNames == null || typeNames.Length == 0 || typeNames.All(string.IsNullOrWhiteSpace))
        {
            return BadRequest("Не указаны наименования типов объектов");
        }

        // The ordinal `Contains` needs the exact text "{Counter}", so a differently cased
        // placeholder is rejected.
        if (string.IsNullOrWhiteSpace(keyAttrMask) || !keyAttrMask.Contains(KEY_ATTRIBUTE_COUNTER_PLACEHOLDER))
        {
            return BadRequest($"Маска ключевого атрибута должна содержать плейсхолдер {KEY_ATTRIBUTE_COUNTER_PLACEHOLDER}");
        }

        // Type names go to the contract as one comma-separated string, so ["A","B"] becomes "A,B".
        // The sort flag becomes "asc" or "desc".
        var result = _internalSystem.GetKeyAttrCurrentCounter(string.Join(',', typeNames), keyAttrMask, orderAsc ? "asc" : "desc");

        return result != NOT_FOUND_OR_ERROR_RESPONSE_BY_GET_KEY_ATTR_CURRENT_COUNTER
            ? Ok(result)
            : NotFound("Счётчик не найден");
    }
}
