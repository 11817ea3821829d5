using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Контроллер для взаимозаменяемости
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("3.0")]

public class UserReplacementsController : ApiController
{
	private readonly IUserReplacementContract _userReplacementContract;

	/// <summary>
	/// конструктор контроллера
	/// </summary>
	public UserReplacementsController(IUserReplacementContract userReplacementContract)
	{
		_userReplacementContract = userReplacementContract;
	}

	/// <summary>
	/// Получить список альтернативных пользователей для отсутствующего пользователя
	/// </summary>
	/// <param name="login">Логин пользователя</param>	
	[HttpGet("users/{login}/deputy-users/possible")]
	public ActionResult<IEnumerable<GetAltUsersForMissingUserOutputDto>> GetAltUsersForMissingUser([FromRoute] string login)
	{
		// The contract result is mapped row by row onto the DTO; an empty result gives an empty
		// list and still a 200.
		var altUsers = _userReplacementContract.GetAltUsersForMissingUser(login).ReadToEnumerable<GetAltUsersForMissingUserOutputDto>();
		return Ok(altUsers);
	}

	/// <summary>
	/// Получить список взаимозаменяемостей в подразделении
	/// </summary>
	/// <param name="unitId">Идентификатор подразделения</param>	
	[HttpGet("units/{unitId:int}/replacements")]
	public ActionResult<IEnumerable<UserReplacementForUnitOutputDto>> GetReplListForDepartment(int unitId)
	{
		// The int route constraint rejects a non-numeric unit id before this runs, so such a
		// request never reaches the contract.
		var repList = _userReplacementContract.GetReplListForDepartment(unitId).ReadToEnumerable<UserReplacementForUnitOutputDto>();
		return Ok(repList);
	}

	/// <summary>
	/// Получить список взаимозаменяемых для пользователя
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	/// <param name="isMissingUser">Признак преемника (true - для отсутствующих, false - для замещающих)</param>	
	[HttpGet("users/{login}/replacements")]
	public ActionResult<IEnumerable<UserReplacementForUserOutputDto>> GetReplListForUser([FromRoute] string login,
																						 bool isMissingUser = true)
	{
		// isMissingUser defaults to true when the query string omits it, so by default the list is
		// the one for the absent user.
		var userReplList = _userReplacementContract.GetReplListForUser(login, isMissingUser).ReadToEnumerable<UserReplacementForUserOutputDto>();
		return Ok(userReplList);
	}

	/// <summary>
	/// Получить карточку взаимозаменяемости
	/// </summary>
	/// <param name="replacementId">Идентификатор взаимозаменяемости</param>	
	[HttpGet("{replacementId:int}")]
	public ActionResult<IEnumerable<UserReplacementInfoOutputDto>> GetReplacementInfo(int replacementId)
	{
		// Although one card is asked for, the result is returned as a list; an unknown id gives an
		// empty list, not a 404.
		var replacement = _userReplacementContract.GetReplacementInfo(replacementId).ReadToEnumerable<UserReplacementInfoOutputDto>();
		return Ok(replacement);
	}

	/// <summary>
	/// Получить список прав отсутствующего пользователя, получаемых взаимозаменяющими в рамках взаимозаменяемости
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	[HttpGet("users/{login}/rights")]
	public ActionResult<IEnumerable<UserReplacementRightOutputDto>> GetRightListOfMissingUser([FromRoute] string login)
	{
		var rightList = _userReplacementContract.GetRightListOfMissingUser(login).ReadToEnumerable<UserReplacementRightOutputDto>();
		return Ok(rightList);
	}

	/// <summary>
	/// Получить список прав в рамках взаимозаменяемости
	/// </summary>
	/// <param name="replacementId">Идентификатор взаимозаменяемости</param>
	/// <param name="filter">Тип передаваемых прав</param>
	[HttpGet("{replacementId:int}/rights")]
	public ActionResult<IEnumerable<UserReplacementRightOutputDto>> GetRightListOfReplacement(int replacementId, string filter)
	{
		// filter comes from the query string and is passed on unchecked; it may be null when the
		// query string leaves it out.
		var rightList = _userReplacementContract.GetRightListOfReplacement(replacementId, filter)
												.ReadToEnumerable<UserReplacementRightOutputDto>();
		return Ok(rightList);
	}

	/// <summary>
	/// Получить список задач отсутствующего пользователя, доступных для передачи
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	/// <param name="filter">Фильтр передаваемых задач согласования</param>
	[HttpGet("users/{login}/route-tasks")]
	public ActionResult<IEnumerable<GetWFTasksOfUserOutputDto>> GetWFTasksOfUser([FromRoute] string login, string filter)
	{
		var tasks = _userReplacementContract.GetWFTasksOfUser(login, filter).ReadToEnumerable<GetWFTasksOfUserOutputDto>();
		return Ok(tasks);
	}

	/// <summary>
	/// Получить список маршрутов согласования, в которых пользователь является инициатором
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	/// <param name="filter">Фильтр передаваемых маршрутов согласования</param>
	[HttpGet("users/{login}/routes")]
	public ActionResult<IEnumerable<GetBProcOfUserOutputDto>> GetBProcOfUser([FromRoute] string login, string filter)
	{
		// Only routes the user started are listed; filter is passed through as given.
		var bProcList = _userReplacementContract.GetBProcOfUser(login, filter).ReadToEnumerable<GetBProcOfUserOutputDto>();
		return Ok(bProcList);
	}

	/// <summary>
	/// Получить список задач отсутствующего пользователя, доступных для передачи, получаемых взаимозаменяющим в рамках взаимозаменяемости
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	/// <param name="filter">Фильтр передаваемых задач согласования</param>	
	[HttpGet("users/{login}/supr-tasks")]
	public ActionResult<IEnumerable<GetTasksOfUserOutputDto>> GetTasksOfUser([FromRoute] string login, string filter)
	{
		// Unlike route-tasks, this lists the tasks a deputy receives under a replacement; both
		// take the same filter form.
		var tasks = _userReplacementContract.GetTasksOfUser(login, filter).ReadToEnumerable<GetTasksOfUserOutputDto>();
		return Ok(tasks);
	}

	/// <summary>
	/// Получить список заблокированных объектов пользователя и ревизий, доступных для передачи
	/// </summary>
	/// <param name="login">Логин пользователя</param>
	/// <param name="filter">Фильтр передаваемых блокировок (селектор)</param>	
	[HttpGet("users/{login}/check-outs")]
	public ActionResult<IEnumerable<GetCheckOutsOfUserOutputDto>> GetCheckOutsOfUser([FromRoute] string login, string filter)
	{
		var checkouts = _userReplacementContract.GetCheckOutsOfUser(login, filter).ReadToEnumerable<GetCheckOutsOfUserOutputDto>();
		return Ok(checkouts);
	}

	/// <summary>
	/// Получить список объектов, заблокированных в рамках блокировки или ревизии
	/// </summary>
	/// <param name="checkoutId">Идентификатор блокировки/ревизии</param>	
	[HttpGet("check-outs/{checkoutId:int}/objects")]
	public ActionResult<IEnumerable<GetCheckOutLockedObjectsOutputDto>> GetCheckOutLockedObjects(int checkoutId)
	{
		// checkoutId may name a lock or a revision; both are read through the same call.
		var objects = _userReplacementContract.GetCheckOutLockedObjects(checkoutId).ReadToEnumerable<GetCheckOutLockedObjectsOutputDto>();
		return Ok(objects);
	}

	/// <summary>
	/// Проверить взаимозаменяемость перед созданием
	/// </summary>
	/// <param name="missingUserLogin">Логин отсутствующего пользователя</param>
	/// <param name="deputyUserLogin">Логин заменяющего</param>
	[HttpPost("users/{missingUserLogin}/deputy-users/{deputyUserLogin}/can-create-replacement")]
	public ActionResult<CheckUserReplacementOutputDto> CheckUserReplacement([FromRoute] string missingUserLogin,
																		  [FromRoute] string deputyUserLogin,
																		  CheckUserReplacementInputDto objectParams)
	{
		// Logins come from the route, while the selected lock, task, stage and route ids come from
		// the body; this check creates nothing.
		var result = CheckUserReplacementOutputDto.FromModel(
			_userReplacementContract.CheckUserReplacement(missingUserLogin,
														  deputyUserLogin,
														  objectParams.LockIds,
														  objectParams.TasksIds,
														  objectParams.StageIds,
														  objectParams.RouteIds)
		);
		return Ok(result);
	}

	/// <summary>
	/// Проверка возможности удалить взаимозаменяемость
	/// </summary>
	/// <param name="replacementId">Идентификатор взаимозаменяемости</param>	
	[HttpGet("{replacementId:int}/check-delete")]
	public ActionResult<UserReplacementResultDto> CheckDropUserReplacement(int replacementId)
	{
		// This is only a check and uses GET, so it must not change state; deletion is the DELETE
		// endpoint.
		var check = UserReplacementResultDto.FromModel(_userReplacementContract.CheckDropUserReplacement(replacementId));
		return Ok(check);
	}

	/// <summary>
	/// Создать новую взаимозаменяемость
	/// </summary>
	[HttpPost("create")]
	public ActionResult<UserReplacementResultDto> CreateUserReplacement(CreateUserReplacementInputDto objectParams)
	{
		// A missing EndDate becomes DateTime.FromOADate(0), the OLE Automation zero date, so the
		// contract always gets a non-null date; callers must treat that value as "no end date".
		var res = UserReplacementResultDto.FromModel(
			_userReplacementContract.CreateUserReplacement(objectParams.MissingUserLogin,
															objectParams.DeputyUserLogin,
															objectParams.EndDate ?? DateTime.FromOADate(0),
															objectParams.LockIds,
															objectParams.TaskIds,
															objectParams.StageIds,
															objectParams.RouteIds)
		);
		return Ok(res);
	}

	/// <summary>
	/// Удалить взаимозаменяемость
	/// </summary>
	/// <param name="replacementId">Идентификатор взаимозаменяемости</param>	
	[HttpDelete("{replacementId:int}")]
	public ActionResult<UserReplacementResultDto> DropUserReplacement(int replacementId)
	{
		// The outcome is returned in the DTO with a 200, so a refused deletion is not signalled by
		// the HTTP status.
		var res = UserReplacementResultDto.FromModel(_userReplacementContract.DropUserReplacement(replacementId));
		return Ok(res);
	}
}
