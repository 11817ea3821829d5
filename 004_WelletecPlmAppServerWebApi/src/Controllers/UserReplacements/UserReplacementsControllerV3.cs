using System.Data;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;
using Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.UserReplacements;

/// <summary>
/// Контроллер для работы с заменами пользователей v.3.0
/// </summary>
[Tags("UserReplacements")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Route("api/v{version:apiVersion}/UserReplacements")]
public class UserReplacementsControllerV3 : ApiController
{
    private readonly IUserReplacementContract _userReplacementContract;
    private readonly IOrgStructureContract _orgStructureContract;
    private readonly RouteItemRepository _routeItemRepository;

    /// <summary>
    /// Конструктор контроллера v.3.0
    /// </summary>
    /// <param name="userReplacementContract">Реализация контракта UserReplacementContract</param>
    /// <param name="orgStructureContract">Реализация контракта OrgStructureContract</param>
    public UserReplacementsControllerV3(IUserReplacementContract userReplacementContract, IOrgStructureContract orgStructureContract, RouteItemRepository routeItemRepository)
    {
        // Guards fail at construction, so a missing registration surfaces when the controller is
        // built rather than on the first request that uses that dependency.
        _userReplacementContract = userReplacementContract ?? throw new ArgumentNullException(nameof(userReplacementContract));
        _orgStructureContract = orgStructureContract ?? throw new ArgumentNullException(nameof(orgStructureContract));
        _routeItemRepository = routeItemRepository ?? throw new ArgumentNullException(nameof(routeItemRepository));
    }

    /// <summary>
    /// Получить все возможные соответствия отсутствующих пользователей и заменяющих их пользователей.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <returns>Возможные соответствия отсутствующих пользователей и заменяющих их пользователей</returns>
    [HttpGet("users/{login}/deputy-users/possible")]
    public ActionResult<IEnumerable<GetAltUsersForMissingUserOutputDto>> GetAltUsersForMissingUser([FromRoute] string login)
    {
        var result = _userReplacementContract.GetAltUsersForMissingUser(login).ReadToEnumerable<GetAltUsersForMissingUserOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить список заданий всех типов пользователя для смены.
    /// </summary>
    /// <param name="unitId">Идентификатор подразделения</param>
    /// <returns>Список заданий всех типов пользователя для смены</returns>
    [HttpGet("units/{unitId:int}/replacements")]
    public ActionResult<IEnumerable<UserReplacementForUnitOutputDto>> GetReplListForDepartment(int unitId)
    {
        var result = _userReplacementContract.GetReplListForDepartment(unitId).ReadToEnumerable<UserReplacementForUnitOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить данные по заменам для пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <param name="isMissingUser">Определяет поиск по отсутствующему пользователю или замещающуму</param>
    /// <returns>Данные по заменам для пользователя</returns>
    [HttpGet("users/{login}/replacements")]
    public ActionResult<IEnumerable<UserReplacementForUserOutputDto>> GetReplListForUser([FromRoute] string login, bool isMissingUser = true)
    {
        // When the query omits isMissingUser, it defaults to true and the search is by the absent
        // user, not the deputy.
        var result = _userReplacementContract.GetReplListForUser(login, isMissingUser).ReadToEnumerable<UserReplacementForUserOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить информацию о замене.
    /// </summary>
    /// <param name="replacementId">Идентификатор замены</param>
    /// <returns>Информация о замене</returns>
    [HttpGet("{replacementId:int}")]
    public ActionResult<IEnumerable<UserReplacementInfoOutputDto>> GetReplacementInfo(int replacementId)
    {
        var result = _userReplacementContract.GetReplacementInfo(replacementId).ReadToEnumerable<UserReplacementInfoOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить список типов прав отсутствующего пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <returns>Список типов прав отсутствующего пользователя</returns>
    [HttpGet("users/{login}/rights")]
    public ActionResult<IEnumerable<UserReplacementRightOutputDto>> GetRightListOfMissingUser([FromRoute] string login)
    {
        var result = _userReplacementContract.GetRightListOfMissingUser(login).ReadToEnumerable<UserReplacementRightOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить заменяемые права объекта.
    /// </summary>
    /// <param name="replacementId">Идентификатор замены</param>
    /// <param name="filter">Фильтр прав</param>
    /// <returns>Заменяемые права объекта</returns>
    [HttpGet("{replacementId:int}/rights")]
    public ActionResult<IEnumerable<UserReplacementRightOutputDto>> GetRightListOfReplacement(int replacementId, string filter)
    {
        var result = _userReplacementContract.GetRightListOfReplacement(replacementId, filter).ReadToEnumerable<UserReplacementRightOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить список заданий/подпроцессов/мультизаданий пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <param name="filter">Параметр поиска (Id; Object; Notes; Type; Operation; Name)</param>
    /// <returns>Список заданий/подпроцессов/мультизаданий пользователя</returns>
    [HttpGet("users/{login}/route-tasks")]
    public ActionResult<IEnumerable<GetWFTasksOfUserOutputDto>> GetWFTasksOfUser([FromRoute] string login, string filter)
    {
        var result = GetRouteTasks(login, filter);
        return Ok(result);
    }

    /// <summary>
    /// Получить задание/подпроцесс/мультизадание пользователя по Id.
    /// </summary>
    /// <param name="userId">Id пользователя</param>
    /// <param name="wfTaskId">Id задания/подпроцесса/мультизадания</param>
    /// <returns>Задание/подпроцесс/мультизадание пользователя</returns>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<GetWFTasksOfUserOutputDto>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("users/{userId:int}/route-tasks/{wfTaskId:int}")]
    public IActionResult GetWFTasksOfUserById(int userId, int wfTaskId)
    {
        // The contract methods are keyed by login, so the numeric id from the route is first
        // resolved through the org structure.
        var login = GetUserLogin(userId);
        if (login.IsFailure)
        {
            // An unknown user and a user with an empty login both end here as 404, each with its
            // own message.
            return NotFound(login.Error);
        }

        // The full unfiltered list is fetched and indexed, so the cost grows with the user's task
        // count. ToDictionary throws if two rows share an Id.
        var tasksOfUser = GetRouteTasks(login.Value)
            .ToDictionary(x => x.Id);
        
        // Only ids present in the user's list count; any other id, even an existing task, gives
        // 404.
        return tasksOfUser.ContainsKey(wfTaskId)
            ? Ok(tasksOfUser[wfTaskId])
            : NotFound($"У пользователя с идентификатором \"{userId}\" не найдено задание (подпроцесс, мультизадание), которое не передано заместителю, с идентификатором \"{wfTaskId}\".");
    }

    /// <summary>
    /// Получить список БП пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <param name="filter">Параметр поиска (Id; Object; Notes; Type; Operation)</param>
    /// <returns>Список БП пользователя</returns>
    [HttpGet("users/{login}/routes")]
    public ActionResult<IEnumerable<GetBProcOfUserOutputDto>> GetBProcOfUser([FromRoute] string login, string filter)
    {
        var result = _userReplacementContract.GetBProcOfUser(login, filter).ReadToEnumerable<GetBProcOfUserOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить БП пользователя по Id.
    /// </summary>
    /// <param name="userId">Id пользователя</param>
    /// <param name="routeId">Id БП</param>
    /// <returns>БП пользователя</returns>
    [MapToApiVersion("5.0")]
    [ProducesResponseType<GetBProcOfUserOutputDto>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("users/{userId:int}/routes/{routeId:int}")]
    public IActionResult GetBProcOfUserById(int userId, int routeId)
    {
        var login = GetUserLogin(userId);
        if (login.IsFailure)
        {
            return NotFound(login.Error);
        }
        
        // A null filter asks the contract for the whole list, which is then indexed by Id.
        // Duplicate ids make ToDictionary throw.
        var routesOfUser = _userReplacementContract.GetBProcOfUser(login.Value, null)
            .ReadToEnumerable<GetBProcOfUserOutputDto>().ToDictionary(x => x.Id);
        
        // As with tasks, a route id not in this user's list gives 404.
        return routesOfUser.ContainsKey(routeId)
            ? Ok(routesOfUser[routeId])
            : NotFound($"У пользователя с идентификатором \"{userId}\" не найден бизнес-процесс, который не передан заместителю, с идентификатором \"{routeId}\".");
    }

    /// <summary>
    /// Получить список задач пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <param name="filter">Параметр поиска (Id; Object; Notes; Stage; Operation)</param>
    /// <returns>Список задач пользователя</returns>
    [HttpGet("users/{login}/supr-tasks")]
    public ActionResult<IEnumerable<GetTasksOfUserOutputDto>> GetTasksOfUser([FromRoute] string login, string filter)
    {
        var result = _userReplacementContract.GetTasksOfUser(login, filter).ReadToEnumerable<GetTasksOfUserOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить список рабочих областей пользователя.
    /// </summary>
    /// <param name="login">Логин пользователя</param>
    /// <param name="filter">Параметр поиска (Id; Name; Owner; Date)</param>
    /// <returns>Список рабочих областей пользователя</returns>
    [HttpGet("users/{login}/check-outs")]
    public ActionResult<IEnumerable<GetCheckOutsOfUserOutputDto>> GetCheckOutsOfUser([FromRoute] string login, string filter)
    {
        var result = _userReplacementContract.GetCheckOutsOfUser(login, filter).ReadToEnumerable<GetCheckOutsOfUserOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Получить список объектов в рабочей области.
    /// </summary>
    /// <param name="checkoutId">Идентификатор рабочей области</param>
    /// <returns>Список объектов в рабочей области</returns>
    [HttpGet("check-outs/{checkoutId:int}/objects")]
    public ActionResult<IEnumerable<GetCheckOutLockedObjectsOutputDto>> GetCheckOutLockedObjects(int checkoutId)
    {
        var result = _userReplacementContract.GetCheckOutLockedObjects(checkoutId).ReadToEnumerable<GetCheckOutLockedObjectsOutputDto>();
        return Ok(result);
    }

    /// <summary>
    /// Проверить возможна ли создание замены.
    /// </summary>
    /// <param name="missingUserLogin">Логин отсутствующего пользователя</param>
    /// <param name="deputyUserLogin">Логин замещающего пользователя</param>
    /// <param name="objectParams">Объект с данными для проверки</param>
    /// <returns>Результат проверки</returns>
    [HttpPost("users/{missingUserLogin}/deputy-users/{deputyUserLogin}/can-create-replacement")]
    public ActionResult<CheckUserReplacementOutputDto> CheckUserReplacement([FromRoute] string missingUserLogin, [FromRoute] string deputyUserLogin, CheckUserReplacementInputDto objectParams)
    {
        // The four id lists go to the contract unchanged, in the order locks, tasks, stages,
        // routes.
        var result = CheckUserReplacementOutputDto.FromModel(_userReplacementContract.CheckUserReplacement(missingUserLogin, deputyUserLogin, objectParams.LockIds, objectParams.TasksIds, objectParams.StageIds, objectParams.RouteIds));
        return Ok(result);
    }

    /// <summary>
    /// Проверить удаление замены.
    /// </summary>
    /// <param name="replacementId">Идентификатор замены</param>
    /// <returns>Результат проверки</returns>
    [HttpGet("{replacementId:int}/check-delete")]
    public ActionResult<UserReplacementResultDto> CheckDropUserReplacement(int replacementId)
    {
        var result = UserReplacementResultDto.FromModel(_userReplacementContract.CheckDropUserReplacement(replacementId));
        return Ok(result);
    }

    /// <summary>
    /// Создать замену для пользователя.
    /// </summary>
    /// <param name="objectParams">Объект с данными для проверки</param>
    /// <returns>Результат создания замены пользователя</returns>
    [HttpPost("create")]
    public ActionResult<UserReplacementResultDto> CreateUserReplacement(CreateUserReplacementInputDto objectParams)
    {
        // A missing end date is replaced by the OLE Automation base date, FromOADate(0), so the
        // contract always gets a value. A client sending that exact date cannot be told apart from
        // one sending none.
        var result = UserReplacementResultDto.FromModel(_userReplacementContract.CreateUserReplacement(objectParams.MissingUserLogin, objectParams.DeputyUserLogin, objectParams.EndDate ?? DateTime.FromOADate(0d), objectParams.LockIds, objectParams.TaskIds, objectParams.StageIds, objectParams.RouteIds));
        return Ok(result);
    }

    /// <summary>
    /// Удалить замену.
    /// </summary>
    /// <param name="replacementId">Идентификатор замены</param>
    /// <returns>Результат удаления замены</returns>
    [HttpDelete("{replacementId:int}")]
    public ActionResult<UserReplacementResultDto> DropUserReplacement(int replacementId)
    {
        var result = UserReplacementResultDto.FromModel(_userReplacementContract.DropUserReplacement(replacementId));
        return Ok(result);
    }

    /// <summary>
    /// The sequence is lazy, so the repository is queried once per task on every enumeration. Both
    /// callers enumerate it only once: ToDictionary here, and response serialization for the list
    /// endpoint.
    /// </summary>
    private IEnumerable<GetWFTasksOfUserOutputDto> GetRouteTasks(string login, string filter = null)
    {
        var result = _userReplacementContract.GetWFTasksOfUser(login, filter)
            .ReadToEnumerable<GetWFTasksOfUserOutputDto>()
            .Select(x =>
            {
                // Each task row costs one repository lookup by its Id.
                var item = _routeItemRepository.GetRouteItemInfoById(x.Id)!;
                // Type is overwritten from the route item, replacing what the contract row held.
                // The cast does not check that the number is a defined StageTypes member.
                x.Type = (Enums.Workflow.StageTypes)item.Value.RouteItemType;
                return x;
            });
        return result;
    }

    /// <summary>
    /// Two distinct failures are reported: no row for the id, and a row without a login.
    /// </summary>
    private Result<string> GetUserLogin(int userId)
    {
        var user = _orgStructureContract.GetUserProperties(userId).ToDataTable();
        if (user.Rows.Count == 0)
        {
            return Result.Failure<string>($"Пользователь с идентификатором {userId} не найден.");
        }

        // Only the first row's _NAME column is used; any further rows are ignored.
        var login = user
            .AsEnumerable()
            .Select(r => r.Field<string>("_NAME"))
            .FirstOrDefault();

        // Field<string> yields null for a DBNull cell, so both a null and an empty login fail
        // here.
        if (string.IsNullOrEmpty(login))
        {
            return Result.Failure<string>($"У пользователя с идентификатором {userId} не найден логин.");
        }

        return Result.Success(login);
    }
}
