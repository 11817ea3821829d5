using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.UserSet;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы работы с наборами пользователей
/// </summary>
[ApiController]
[Route("api/[controller]")]
[ApiVersion("1.0")]
public class UserSetController : ApiController
{
    private readonly IUserSetContract _userSetSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    /// <param name="userSetSystem"></param>
    public UserSetController(IUserSetContract userSetSystem)
    {
        _userSetSystem = userSetSystem;
    }

    ///<summary>
    ///P3049
    ///Создает новый объект типа "Набор пользователей" в системе, либо добавляет группу или
    ///владельца к существующему с именем userSet
    ///</summary>
    ///<param name="userSet">Имя набора пользователей</param>
    ///<param name="dbName">Имя базы данных</param>
    ///<param name="parentUserSet">Наборпользователейдляуточнениягруппы при добавлении группы
    ///другогонабора</param>
    [TestCoverage]
    [HttpGet("new-user-set")]
    public IActionResult NewUserSet(string userSet, string dbName, string parentUserSet)
    {
        // Whether a new set is created or a group or owner is added to an existing one is left to
        // the contract; this layer only forwards the three names.
        _userSetSystem.NewUserSet(userSet, dbName, parentUserSet);
        return Ok();
    }

    ///<summary>
    ///P3050
    ///Возвращает информацию о наборе пользователей.
    ///</summary>
    ///<param name="userSet">Имя получаемого набора пользователей</param>
    ///<param name="dbName">Имя БД набора пользователей</param>
    ///<param name="mode">Параметр, управляющий формированием выходных наборов: 4 – для
    /// клиентов Desktop; 6 – для клиентов, подключающихся по протоколу HTTP/2</param>
    ///<returns>Таблица с информацией о наборе пользователей</returns>
    [HttpGet("get-info-about-user-set")]
    public IActionResult GetInfoAboutUserSet(string userSet, string dbName, int mode)
    {
        // Only modes 4 and 6 are accepted, each with its own row shape; any other value returns
        // 400 without calling the contract.
        return mode switch
        {
            4 => GetOk<GetInfoAboutUserSetMode4OutputDto>(userSet, dbName, mode),
            6 => GetOk<GetInfoAboutUserSetMode6OutputDto>(userSet, dbName, mode),
            _ => BadRequest()
        };
    }

    /// <summary>
    /// P3050
    /// Возвращает информацию о наборе пользователей.
    /// </summary>
    /// <param name="userSet"></param>
    /// <param name="dbName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-user-set-mode-4")]
    public IActionResult GetInfoAboutUserSetMode4(string userSet, string dbName)
    {
        // The same contract call as the mode switch with mode fixed at 4, for clients that want a
        // route per row shape.
        var outputDto = _userSetSystem
            .GetInfoAboutUserSet(userSet, dbName, 4)
            .ReadToEnumerable<GetInfoAboutUserSetMode4OutputDto>();
        return Ok(outputDto);
    }
    /// <summary>
    /// P3050
    /// Возвращает информацию о наборе пользователей.
    /// </summary>
    /// <param name="userSet"></param>
    /// <param name="dbName"></param>
    /// <returns></returns>
    [HttpGet("get-info-about-user-set-mode-6")]
    public IActionResult GetInfoAboutUserSetMode6(string userSet, string dbName)
    {
        // The fixed mode 6 counterpart of the endpoint above.
        var outputDto = _userSetSystem
            .GetInfoAboutUserSet(userSet, dbName, 6)
            .ReadToEnumerable<GetInfoAboutUserSetMode6OutputDto>();
        return Ok(outputDto);
    }

    /// <summary>
    /// P4492
    /// Открывает наборы пользователей
    /// </summary>
    /// <param name="userSet"></param>
    /// <param name="parameter"></param>
    /// <returns></returns>
    [HttpGet("open-user-set-2")]
    public IEnumerable<OpenUserSet2OutputDto> OpenUserSet2(string userSet, int parameter)
    {
        // The parameter value is passed through unchecked; its meaning is defined by the contract.
        return _userSetSystem
            .OpenUserSet2(userSet, parameter)
            .ReadToEnumerable<OpenUserSet2OutputDto>();
    }

    /// <summary>
    /// P4493
    /// Устанавливает паттерн поиска для набора пользователей
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("set-user-set-pattern")]
    public IActionResult SetUserSetPattern([FromBody] SetUserSetPatternInputDto objectParams)
    {
        // The XML pattern is forwarded as text and not validated here; the contract's result is
        // returned to the client unchanged.
        var resParams = _userSetSystem.SetUserSetPattern(
            objectParams.UserSetName,
            objectParams.DbName,
            objectParams.XmlPattern);

        return Ok(resParams);
    }

    /// <summary>
    /// P4497
    /// Обновление сведений о наборе пользователей
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [TestCoverage]
    [HttpPost("up-user-set")]
    public IActionResult UpUserSet([FromBody] UpUserSetInputDto objectParams)
    {
        // A single call covers renaming and group changes; GroupOperation and Delete together tell
        // the contract what to do with GroupName.
        _userSetSystem.UpUserSet(
            objectParams.UserSetName,
            objectParams.DbName,
            objectParams.NewUserSetName,
            objectParams.GroupName,
            objectParams.GroupOperation,
            objectParams.Delete);
        return Ok();
    }

    /// <summary>
    /// Shared by the mode switch: T must match the column layout the given mode produces, or the
    /// rows will not map.
    /// </summary>
    private OkObjectResult GetOk<T>(string userSet, string dbName, int mode) where T:class
    {
        var outputDto = _userSetSystem
            .GetInfoAboutUserSet(userSet, dbName, mode)
            .ReadToEnumerable<T>();
        return Ok(outputDto);
    }
}
