using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.Integrator.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.Integrator;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Integrator;

/// <summary>
/// Контроллер зарегистрированных в PlmServer'е интеграторов.
/// </summary>
[Tags("Integrator")]
[Route("api/v{version:apiVersion}/Integrator")]
[ApiVersion("2.0"), ApiVersion("3.0"), ApiVersion("4.0"), ApiVersion("5.0")]
public class IntegratorControllerV2(IIntegratorContract integratorSystem) : IntegratorControllerV1(integratorSystem)
{
    /// <summary>
    /// Получить url сервиса интеграции.
    /// </summary>
    [MapToApiVersion("4.0"), MapToApiVersion("5.0")]
    [HttpGet("service/url")]
    [ProducesResponseType<string>(StatusCodes.Status200OK)]
    public ActionResult<string> GetIntegratorServiceUrl()
    {
        var integratorServiceUrl = _integratorSystem.GetIntegratorServiceUrl();

        return Ok(integratorServiceUrl);
    }

    /// <summary>
    /// Сделать выборку информации, расположенной на сервере GDBM, в соответствии с заданным шаблоном.
    /// </summary>
    [MapToApiVersion("5.0")]
    [HttpPost("objects/{objectId:int}/data-by-mask")]
    [ProducesResponseType<GetDataByMaskOutputDtoV5>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status400BadRequest)]
    public ActionResult<GetDataByMaskOutputDtoV5> GetDataByMask(int objectId, GetDataByMaskInputDtoV5 mask)
    {
        // All checks run before any conversion, so bad input gets 400 instead of reaching the
        // serializer.
        if (objectId <= 0)
        {
            return BadRequest("Идентификатор объекта должен быть положительным числом");
        }

        if (mask == null)
        {
            return BadRequest("Входной объект является обязательным");
        }

        // At least one object is required, because links may only refer to objects listed here.
        if (mask.Objects == null || mask.Objects.Length == 0)
        {
            return BadRequest("Список объектов модели должен содержать хотя бы один элемент");
        }

        // The DTO is serialized to the byte form the contract takes, and the byte reply is
        // deserialized back. An ArgumentException or FormatException from converting the input is
        // answered with 400.
        var maskConverted = false;
        try
        {
            var maskData = ModelTransformator.Convert(mask);
            maskConverted = true;
            var response = ModelTransformator.Convert(_integratorSystem.GetDataByMask(objectId, maskData));

            return Ok(response);
        }
        catch (Exception ex) when (!maskConverted && ex is ArgumentException or FormatException)
        {
            return BadRequest("Некорректные данные шаблона: " + ex.Message);
        }
    }
}
