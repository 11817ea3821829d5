using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserProperty;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.UserProperty;
/// <summary>
/// Контроллер для работы с настройками пользователя v.1.0
/// </summary>
[Tags("UserProperty")]
[ApiVersion("1.0")]
[Route("api/UserProperty")]
public class UserPropertyControllerV1 : ApiController
{
    private readonly IUserPropertyContract _userPropertySystem;

    public UserPropertyControllerV1(IUserPropertyContract userPropertySystem)
    {
        _userPropertySystem = userPropertySystem;
    }

    /// <summary>
    /// Записать в настройку пользователя значение
    /// </summary>
    /// <param name="objectParams">Объект(AttrName, PropertyValue)</param>
    /// <returns>Записать объект OK</returns>
    [HttpPost("set-user-property")]
    public ActionResult<byte[]> SetUserProperty([FromBody] SetUserPropertyOutputDto objectParams)
    {
        // Responds 200 with an empty body once the contract call returns.
        _userPropertySystem.SetUserProperty(objectParams.AttrName, objectParams.PropertyValue);
        return Ok();
    }

    /// <summary>
    /// Получить значение по ключу из сериализованных настроек пользоватля
    /// </summary>
    /// <param name="name">Ключ</param>
    [HttpGet("get-user-property")]
    public ActionResult<byte[]> GetUserProperty(string name)
    {
        // A byte array is written as a base64 string in JSON. A null result is sent as 204 No
        // Content by the default formatters.
        var result = _userPropertySystem.GetUserProperty(name);
        return Ok(result);
    }

    /// <summary>
    /// Удалить запись из базы данных
    /// <param name="name">Ключ</param>
    /// </summary>
    /// <returns>Код выполнения Ok</returns>
    [HttpDelete("del-user-property")]
    public ActionResult DelUserProperty(string name)
    {
        // Responds 200 once the contract call returns, whether or not the key existed.
        _userPropertySystem.DelUserProperty(name);
        return Ok();
    }
}
