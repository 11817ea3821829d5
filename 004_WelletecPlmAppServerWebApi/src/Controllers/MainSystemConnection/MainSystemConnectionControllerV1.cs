using System.Xml.Serialization;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.AppServer;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.MainSystemConnection;

/// <summary>
/// This controller serves the unversioned route api/MainSystemConnection. The subclass exposes the
/// same actions under the versioned route.
/// </summary>
[ApiVersion("1.0")]
[Route("api/MainSystemConnection")]
[Tags("MainSystemConnection")]
public class MainSystemConnectionControllerV1 : ApiController
{
    private readonly IMainSystemConnectionContract _mainSystemConnection;

    public MainSystemConnectionControllerV1(IMainSystemConnectionContract mainSystemConnection)
    {
        _mainSystemConnection = mainSystemConnection;
    }

    /// <summary>
    ///     Возвращает имя текущей базы данных, к которой подключен сервер приложений в виде строки.
    /// </summary>
    [HttpGet("current-base")]
    public IActionResult CurrentBase()
    {
        // A null or empty database name gives 401 rather than a 200 with an empty body.
        return string.IsNullOrEmpty(_mainSystemConnection.CurrentBase)
            ? Unauthorized()
            : Ok(_mainSystemConnection.CurrentBase);
    }

    /// <summary>
    ///     Возвращает полное наименование DBMS (СУБД) сервера приложений в виде строки.
    /// </summary>
    [HttpGet("current-dbms")]
    public IActionResult CurrentDBMS()
    {
        // Same rule as CurrentBase: a null or empty DBMS name gives 401.
        return string.IsNullOrEmpty(_mainSystemConnection.CurrentDBMS)
            ? Unauthorized()
            : Ok(_mainSystemConnection.CurrentDBMS);
    }

    /// <summary>
    ///     Получает статус сервера приложений (т.е. функционирует или нет) возвращая статус в формате XML в строковом виде.
    /// </summary>
    [HttpGet("get-server-status")]
    public IActionResult GetServerStatus()
    {
        // The status arrives as XML text and is deserialized into LoodsmanAppServerStatus, so the
        // client gets a structured object. If the text does not match that type, XmlSerializer
        // throws.
        using var reader = new StringReader(_mainSystemConnection.GetServerStatus());
        var serializer = new XmlSerializer(typeof(LoodsmanAppServerStatus));
        var obj = serializer.Deserialize(reader);
        return Ok(obj);
    }


    /// <summary>
    ///     Очищает всевозможные ресурсы, задействованные сервером приложений в своей работе.
    /// </summary>
    [HttpGet("clear-all-pools")]
    public IActionResult ClearAllPools()
    {
        _mainSystemConnection.ClearAllPools();
        // Answers 202 with no body once the call returns.
        return Accepted();
    }

    /// <summary>
    ///     Возвращает наименование сервера приложений в виде строки.
    /// </summary>
    [HttpGet("app-server-name")]
    public IActionResult GetAppServerName()
    {
        return Ok(_mainSystemConnection.AppServerName);
    }

    /// <summary>
    ///     Возвращает доменное имя сервера приложений в виде строки.
    /// </summary>
    [HttpGet("app-server-domain-name")]
    public IActionResult GetAppServerDomainName()
    {
        return Ok(_mainSystemConnection.AppServerDomainName);
    }
}
