using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.UserSet;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.UserSet;

/// <summary>
/// Наборы пользователя
/// </summary>
[Tags("UserSet")]
[Route("api/UserSet")]
[ApiVersion("1.0")]
public class UserSetControllerV1 : ApiController
{
    /// <summary>
    /// Protected so the versioned subclass can call the same contract from its own actions.
    /// </summary>
    protected readonly IUserSetContract
        _userSetSystem;

    public UserSetControllerV1(IUserSetContract userSetSystem)
    {
        _userSetSystem = userSetSystem;
    }

    /// <summary> SpravFiles (VZVFullResult)</summary>
    /// <param name="userSet">Имя набора</param>
    /// <param name="dbName">Имя базы</param>
    /// <param name="parentUserSet">Имя родительского набора</param>
    [TestCoverage(["1.0", "2.0", "3.0"])]
    [HttpGet("new-user-set")]
    public IActionResult NewUserSet(string userSet, string dbName, string parentUserSet)
    {
        _userSetSystem.NewUserSet(userSet, dbName, parentUserSet);
        return Ok();
    }

    ///<summary>Возвращает информацию о наборе пользователя</summary>
    /// <param name="userSet">Имя набора</param>
    /// <param name="dbName">Имя БД</param>
    /// <param name="mode">Тип возвращаемых данных</param>
    [HttpGet("get-info-about-user-set")]
    public IActionResult GetInfoAboutUserSet(string userSet, string dbName, int mode)
    {
        // Only modes 4 and 6 have an output shape; any other value gets 400 without reaching the
        // contract. Each mode is also served by its own route below.
        return mode switch
        {
            4 => GetInfoAboutUserSetMode4(userSet, dbName),
            6 => GetInfoAboutUserSetMode6(userSet, dbName),
            _ => BadRequest()
        };
    }

    /// <summary> SpravFiles (VZVFullResult)</summary>
    /// <param name="userSet">Имя набора</param>
    /// <param name="dbName">Имя базы</param>
    [HttpGet("get-info-about-user-set-mode-4")]
    public IActionResult GetInfoAboutUserSetMode4(string userSet, string dbName)
    {
        // The mode number passed here must match the DTO the rows are read into; passing 4 with
        // the mode-6 DTO would map the wrong columns.
        var result = _userSetSystem.GetInfoAboutUserSet(userSet, dbName, 4)
            .ReadToEnumerable<GetInfoAboutUserSetMode4OutputDto>();
        return Ok(result);
    }

    /// <summary> SpravFiles (VZVFullResult)</summary>
    /// <param name="userSet">Имя набора</param>
    /// <param name="dbName">Имя базы</param>
    [HttpGet("get-info-about-user-set-mode-6")]
    public IActionResult GetInfoAboutUserSetMode6(string userSet, string dbName)
    {
        var result = _userSetSystem.GetInfoAboutUserSet(userSet, dbName, 6)
            .ReadToEnumerable<GetInfoAboutUserSetMode6OutputDto>();
        return Ok(result);
    }

    /// <summary>Открывает набор пользователя </summary>  
    /// <remarks>
    /// Открывает набор пользователя 
    /// <para>Метод Plm - OpenUserSet2 (PlmTablesUtilities.dll)</para> 
    /// </remarks>
    /// <param name="userSet">Он должен быть записан в глобальной таблице USERSET </param>  
    /// <param name="parameter">0 - пользователь</param>  
    /// <returns>VZVFullResult: Object_id-s, Class_LName-s, NAME-s, DESCRIPTION-s, OBOZNACH-s, MODIFYSTAMP-s, SECUR-s</returns>  
    [HttpGet("open-user-set-2")]
    public IEnumerable<OpenUserSet2OutputDto> OpenUserSet2(string userSet, int parameter)
    {
        // Returned directly rather than through Ok(), so the signature states the response type;
        // it is still sent as 200.
        var result = _userSetSystem.OpenUserSet2(userSet, parameter)
            .ReadToEnumerable<OpenUserSet2OutputDto>();
        return result;
    }


    /// <summary>Sets the pattern for an existing user set (ApiSetUserSetPattern )</summary>
    /// <param name="objectParams"></param>
    /// <returns>Возвращает <see cref="string"/> который отражает наличие или отсутствие ошибки в выполнении метода </returns>
    [HttpPost("set-user-set-pattern")]
    public IActionResult SetUserSetPattern([FromBody] SetUserSetPatternInputDto objectParams)
    {
        // The returned string reports whether an error occurred; it is sent with 200 either way,
        // so callers must check its content.
        var result = _userSetSystem.SetUserSetPattern(
            userSetName: objectParams.UserSetName,
            dbName: objectParams.DbName,
            xmlPattern: objectParams.XmlPattern);
        return Ok(result);
    }

    /// <summary> Преобразует набор пользователя до следующего уровня.  </summary>
    /// <param name="objectParams"></param>
    [TestCoverage([])]
    [HttpPost("up-user-set")]
    public IActionResult UpUserSet([FromBody] UpUserSetInputDto objectParams)
    {
        // Arguments are passed by position, so their order must match the contract's parameter
        // order.
        _userSetSystem.UpUserSet(objectParams.UserSetName,objectParams.DbName,objectParams.NewUserSetName,objectParams.GroupName,objectParams.GroupOperation,objectParams.Delete);
        return Ok();
    }
}
