using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserProperty;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы работы с данными пользователя
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class UserPropertyController : ApiController
{
    private readonly IUserPropertyContract _userPropertySystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="userPropertySystem"></param>
    public UserPropertyController(IUserPropertyContract userPropertySystem)
    {
        _userPropertySystem = userPropertySystem;
    }


    /// <summary>
    /// P4499
    /// Сохраняет данные клиентского приложения в свойствах пользователя
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("set-user-property")]
    public ActionResult<byte[]> SetUserProperty([FromBody] SetUserPropertyOutputDto objectParams)
    {
        // The body DTO type is named as output but is used as input here. The action returns an
        // empty 200 despite its byte[] result type.
        _userPropertySystem.SetUserProperty(objectParams.AttrName, objectParams.PropertyValue);
        return Ok();
    }

    /// <summary>
    /// P4500
    /// Получает «клиентские» данные пользователя
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    [HttpGet("get-user-property")]
    public ActionResult<byte[]> GetUserProperty(string name)
    {
        // The stored bytes are returned as they are; System.Text.Json writes a byte array as a
        // base64 string.
        var outputDto = _userPropertySystem
            .GetUserProperty(name);
        return Ok(outputDto);
    }

    /// <summary>
    /// P4501
    /// Убирает «клиентские» данные пользователя
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    [HttpDelete("del-user-property")]
    public ActionResult DelUserProperty(string name)
    {
        // Returns 200 whether or not the property existed, as far as this layer goes.
        _userPropertySystem.DelUserProperty(name);
        return Ok();
    }
}
