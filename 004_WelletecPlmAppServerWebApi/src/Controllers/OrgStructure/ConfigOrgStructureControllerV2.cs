using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Data;
using System.Net;
using System.Net.Mime;

namespace Welletec.Plm.AppServer.WebApi.Controllers.OrgStructure;

/// <summary>
/// Version 2.0 of the OrgStructure routes. It inherits V1's dependencies and helpers such as
/// GetUserDaoById and GetRoleDaoById. Every write endpoint checks existence first, then SSO sync
/// locks, then uniqueness or current assignment, and only then calls _orgStructureSystem.
/// </summary>
[Tags("OrgStructure")]
[Route("api/v{version:apiVersion}/OrgStructure")]
[ApiVersion("2.0")]
public class ConfigOrgStructureControllerV2
	: ConfigOrgStructureControllerV1
{
	/// <summary>
	/// All dependencies are handed to the base class, which holds the fields used here.
	/// </summary>
	public ConfigOrgStructureControllerV2(
		IOrgStructureContract orgStructureSystem,
		IDisplayOptionsContract displayOptionsSystem,
		IMainAccessSSO mainAccessSSOSystem,
		IAccessSSOUser accessSSOUserSystem,
		IAccessSSORole accessSSORoleSystem,
		IAccessSSOPost accessSSOPostSystem,
		IAccessSSOUnit accessSSOUnitSystem)
		: base(orgStructureSystem, displayOptionsSystem, mainAccessSSOSystem, accessSSOUserSystem, accessSSORoleSystem, accessSSOPostSystem, accessSSOUnitSystem)
	{ }

	#region Users

	/// <summary>
	/// Получает статус пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <response code="200">Статус пользователя</response>
	/// <response code="404">Не найден пользователь с данным идентификатором. Идентификатор описан в теле ответа</response>
	[HttpGet("users/{id:int}/status")]
	[ProducesResponseType(typeof(UserStatuses), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<UserStatuses> GetUserStatus(int id)
	{
		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с Id = {id} не существует");
		}

		// The cast does not check that Status is a defined UserStatuses member, so an undefined
		// number passes through as it is.
		return Ok((UserStatuses)userDao.Status);
	}

	/// <summary>
	/// Устанавливает аватар пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <param name="item">Новый аватар</param>
	/// <response code="200">На сервере установлен новый аватар для пользователя</response>
	/// <response code="400">Ошибка в параметрах запроса. Параметры запроса описаны в теле ответа</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найден пользователь с данным идентификатором. Идентификатор описан в теле ответа</response>
	[HttpPut("users/{id:int}/avatar")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult SetUserAvatar(int id, [FromForm] SetUserAvatarDto item)
	{
		// When no file is sent, validation is skipped and null is passed to SetUserAvatar.
		byte[] newAvatar = null;
		if (item.NewAvatar is not null)
		{
			var fileHelper = new FileHelper();
			newAvatar = fileHelper.ReadFromFormFile(item.NewAvatar);
			// The format is validated before the user lookup, so a bad file gives 400 even for an
			// unknown user id.
			if (!fileHelper.IsValidJpegImage(newAvatar))
			{
				return BadRequest("Параметр \"NewAvatar\" в теле запроса не является корректным.\r\n\r\nДопустимые форматы: jpg, jpeg.");
			}
		}

		// Existence is checked before the SSO lock, so an unknown id gives 404 rather than 403.
		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с идентификатором {id} не существует");
		}

		// A failed Result from the SSO check becomes a 403 with its Error text as the body, and
		// nothing is written.
		var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		_orgStructureSystem.SetUserAvatar(id, newAvatar);
		return Ok();
	}

	/// <summary>
	/// Получает аватар пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <response code="200">Аватар пользователя</response>
	/// <response code="404">Не найден пользователь с данным идентификатором или у пользователя отсутствует аватар. Параметры запроса описаны в теле ответа</response>
	[HttpGet("users/{id:int}/avatar")]
	[ProducesResponseType(typeof(FileContentResult), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult GetUserAvatar(int id)
	{
		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с идентификатором {id} не существует");
		}

		// The result is read as UserAvatarDao rows and only the first is used. No row and a null
		// Avatar both give 404.
		var userAvatarDao = (_orgStructureSystem.GetUserAvatar(id) as TableResult).ReadToEnumerable<UserAvatarDao>().FirstOrDefault();
		if (userAvatarDao?.Avatar == null)
		{
			return NotFound($"У пользователя \"{userDao.Login}\" (идентификатор {id}) отсутствует аватар");
		}

		// The avatar is sent as an octet stream with a file name, so it is delivered as a
		// download. SetUserAvatar accepts only JPEG, which is what the .jpeg name reflects.
		return File(userAvatarDao.Avatar, MediaTypeNames.Application.Octet, $"{userDao.Login}-Avatar.jpeg");
	}

	/// <summary>
	/// Устанавливает факсимиле пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <param name="item">Новое факсимиле</param>
	/// <response code="200">На сервере установлено новое факсимиле для пользователя</response>
	/// <response code="400">Ошибка в параметрах запроса. Параметры запроса описаны в теле ответа</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найден пользователь с данным идентификатором. Идентификатор описан в теле ответа</response>
	[HttpPut("users/{id:int}/facsimile")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult SetUserFacsimile(int id, [FromForm] SetUserFacsimileDto item)
	{
		// When no file is sent, validation is skipped and null is passed to SetUserFacsimile.
		byte[] facsimile = null;
		if (item.NewFacsimile is not null)
		{
			var fileHelper = new FileHelper();
			facsimile = fileHelper.ReadFromFormFile(item.NewFacsimile);
			// The file passes if it is any one of JPEG, BMP or PNG.
			if (!fileHelper.IsValidJpegImage(facsimile) && !fileHelper.IsValidBmpImage(facsimile) && !fileHelper.IsValidPngImage(facsimile))
			{
				return BadRequest("Параметр \"NewFacsimile\" в теле запроса не является корректным.\r\n\r\nДопустимые форматы: jpg, jpeg, bmp, png.");
			}
		}

		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с идентификатором {id} не существует");
		}

		var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		_orgStructureSystem.SetUserFacsimile(id, facsimile);
		return Ok();
	}

	/// <summary>
	/// Получает факсимиле пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <response code="200">Факсимиле пользователя</response>
	/// <response code="404">Не найден пользователь с данным идентификатором или у пользователя отсутствует факсимиле. Параметры запроса описаны в теле ответа</response>
	[HttpGet("users/{id:int}/facsimile")]
	[ProducesResponseType(typeof(FileContentResult), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult GetUserFacsimile(int id)
	{
		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с идентификатором {id} не существует");
		}

		var userFacsimileDao = _orgStructureSystem.GetUserFacsimile(id).ReadToEnumerable<UserFacsimileDao>().FirstOrDefault();
		if (userFacsimileDao?.Facsimile == null)
		{
			return NotFound($"У пользователя \"{userDao.Login}\" (идентификатор {id}) отсутствует факсимиле");
		}

		return File(userFacsimileDao.Facsimile, MediaTypeNames.Application.Octet, $"{userDao.Login}-Facsimile.jpeg");
	}

	/// <summary>
	/// Назначает должность пользователю
	/// </summary>
	/// <param name="userId">Идентификатор пользователя</param>
	/// <param name="postId">Идентификатор должности</param>
	/// <response code="200">Должность успешно назначена пользователю</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найден пользователь или должность с данным идентификатором. Параметры запроса описаны в теле ответа</response>
	/// <response code="409">Должность уже назначена пользователю. Параметры запроса описаны в теле ответа</response>
	[HttpPost("users/{userId:int}/posts/{postId:int}/assign")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult AssignPostToUser(int userId, int postId)
	{
		// The order of checks is: user exists (404), user SSO (403), post exists (404), post SSO
		// (403), then current assignment. Changing this order changes which status a request with
		// several problems receives.
		var userDao = GetUserDaoById(userId);
		if (userDao == null)
		{
			return NotFound($"Пользователь с Id = {userId} не существует");
		}

		var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var postDao = GetPostDaoById(postId);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// The user's current posts are reloaded here. A post already present gives 409, and
		// AddPostMember is not called.
		var existingPostIds = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();
		if (existingPostIds.Contains(postId))
		{
			return Conflict($"Должность с Id = {postId} уже назначена пользователю с Id = {userId}");
		}

		_orgStructureSystem.AddPostMember(userId, postId);
		return Ok();
	}

	/// <summary>
	/// Отменяет назначение должности пользователю
	/// </summary>
	/// <param name="userId">Идентификатор пользователя</param>
	/// <param name="postId">Идентификатор должности</param>
	/// <response code="200">Отмена назначения должности для пользователя выполнена успешно</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найден пользователь или должность с данным идентификатором или должность не назначалась пользователю. Параметры запроса описаны в теле ответа</response>
	[HttpDelete("users/{userId:int}/posts/{postId:int}/cancel")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult CancelPostFromUser(int userId, int postId)
	{
		var userDao = GetUserDaoById(userId);
		if (userDao == null)
		{
			return NotFound($"Пользователь с Id = {userId} не существует");
		}

		var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var postDao = GetPostDaoById(postId);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// Dropping a post that is not assigned gives 404 rather than a silent success.
		var existingPostIds = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();
		if (!existingPostIds.Contains(postId))
		{
			return NotFound($"Должность с Id = {postId} не назначена пользователю с Id = {userId}");
		}

		_orgStructureSystem.DropPostMember(userId, postId);
		return Ok();
	}

	/// <summary>
	/// Изменяет основную должность пользователя
	/// </summary>
	/// <param name="userId">Идентификатор пользователя</param>
	/// <param name="postId">Идентификатор должности</param>
	/// <response code="200">Установка новой основной должности выполнена успешно</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найден пользователь или должность с данным идентификатором или должность не назначалась пользователю. Параметры запроса описаны в теле ответа</response>
	[HttpPut("users/{userId:int}/posts/{postId:int}/set-main")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult SetMainPostToUser(int userId, int postId)
	{
		var userDao = GetUserDaoById(userId);
		if (userDao == null)
		{
			return NotFound($"Пользователь с Id = {userId} не существует");
		}

		var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var postDao = GetPostDaoById(postId);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// Only a post already assigned to the user can become the main one. Assigning a post and
		// marking it main are separate calls.
		var existingPostIds = GetPostDaosFromUserById(userId).Select(x => x.Id).ToList();
		if (!existingPostIds.Contains(postId))
		{
			return NotFound($"Должность с Id = {postId} не назначена пользователю с Id = {userId}");
		}

		_orgStructureSystem.SetUserMainPosition(userId, postId);
		return Ok();
	}

	/// <summary>
	/// Получает список должностей пользователя
	/// </summary>
	/// <param name="id">Идентификатор пользователя</param>
	/// <response code="200">Список должностей пользователя. Каждая должность в представлении <see cref="PostFromUserDto"/>. Атрибут <c>IsMain</c> для должности является положительным (true), если должность является основной у пользователя. Атрибут <c>IsDeputyPost</c> для должности является положительным (true), если должность является должностью-заместителем</response>
	/// <response code="404">Не найден пользователь с данным идентификатором. Параметры запроса описаны в теле ответа</response>
	[HttpGet("users/{id:int}/posts")]
	[ProducesResponseType(typeof(IEnumerable<PostFromUserDto>), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<IEnumerable<PostFromUserDto>> GetUserPosts(int id)
	{
		var userDao = GetUserDaoById(id);
		if (userDao == null)
		{
			return NotFound($"Пользователь с Id = {id} не существует");
		}

		var postDaos = GetPostDaosFromUserById(id);

		var result = postDaos.Select(MapPostDaoFromUserToDto);

		return Ok(result);
	}

	private List<PostDaoFromUser> GetPostDaosFromUserById(int id)
	{
		var daos = _orgStructureSystem.GetUserPositions(id).ReadToEnumerable<PostDaoFromUser>();
		return daos.ToList();
	}

	private static PostFromUserDto MapPostDaoFromUserToDto(PostDaoFromUser dao)
	{
		// The integer flags map to true only when equal to 1. Any other value, including 2, gives
		// false.
		return new PostFromUserDto
		{
			Id = dao.Id,
			IsMain = dao.IsMain == 1,
			IsDeputyPost = dao.IsDeputyPost == 1,
		};
	}

	#endregion

	#region Roles

	/// <summary>
	/// Получает список пользователей роли
	/// </summary>
	/// <param name="id">Идентификатор роли</param>
	/// <response code="200">Список пользователей. Каждый пользователь в представленнии <see cref="UserFromRoleDto"/></response>
	/// <response code="404">Не найдена роль с данным идентификатором. Идентификатор описан в теле ответа</response>
	[HttpGet("roles/{id:int}/users")]
	[ProducesResponseType(typeof(IEnumerable<UserFromRoleDto>), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<IEnumerable<UserFromRoleDto>> GetRoleUsers(int id)
	{
		var roleDao = GetRoleDaoById(id);
		if (roleDao == null)
		{
			return NotFound($"Роль с Id = {id} не существует");
		}
		// GetGroupUsers returns users and posts together. The Type filter must stay ahead of
		// Select, because MapUserFromRoleDaoToDto throws for any Type other than 0. Select is
		// deferred, so mapping and any throw happen while the response is serialized, after Ok.
		var users = _orgStructureSystem.GetGroupUsers(id).ReadToEnumerable<GetGroupUsersDao>()
			.Where(x => x.Type == 0)
			.Select(MapUserFromRoleDaoToDto);

		return Ok(users);
	}

	/// <summary>
	/// Получает список должностей роли
	/// </summary>
	/// <param name="id">Идентификатор роли</param>
	/// <response code="200">Список должностей. Каждая должность в представлении <see cref="PostFromRoleDto"/></response>
	/// <response code="404">Не найдена роль с данным идентификатором. Идентификатор описан в теле ответа</response>
	[HttpGet("roles/{id:int}/posts")]
	[ProducesResponseType(typeof(IEnumerable<PostFromRoleDto>), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<IEnumerable<PostFromRoleDto>> GetRolePosts(int id)
	{
		var roleDao = GetRoleDaoById(id);
		if (roleDao == null)
		{
			return NotFound($"Роль с Id = {id} не существует");
		}
		// Uses the same source as GetRoleUsers. Only Type 1 rows are kept, because
		// MapPostFromRoleDaoToDto throws on anything else.
		var posts = _orgStructureSystem.GetGroupUsers(id).ReadToEnumerable<GetGroupUsersDao>()
			.Where(x => x.Type == 1)
			.Select(MapPostFromRoleDaoToDto);

		return Ok(posts);
	}

	/// <summary>
	/// Type 0 is the only value accepted. Name becomes Login and Description becomes FullName.
	/// </summary>
	private static UserFromRoleDto MapUserFromRoleDaoToDto(GetGroupUsersDao dao)
	{
		if (dao.Type != 0)
		{
			throw new InvalidOperationException("Ошибка маппинга: Нельзя преобразовать данные должности в UserFromRoleDto");
		}

		return new UserFromRoleDto()
		{
			Id = dao.Id,
			Login = dao.Name,
			FullName = dao.Description
		};
	}

	/// <summary>
	/// Accepts only Type 1 rows. Any other Type throws instead of producing a partial
	/// PostFromRoleDto.
	/// </summary>
	protected static PostFromRoleDto MapPostFromRoleDaoToDto(GetGroupUsersDao dao)
	{
		if (dao.Type != 1)
		{
			throw new InvalidOperationException("Ошибка маппинга: Нельзя преобразовать данные пользователя в PostFromRoleDto");
		}

		return new PostFromRoleDto
		{
			Id = dao.Id,
			Name = dao.Name,
			Description = dao.Description
		};
	}

	#endregion

	#region Units

	/// <summary>
	/// Регистрирует подразделение
	/// </summary>
	/// <param name="item">Новое подразделение</param>
	/// <response code="200">На сервере зарегистрировано новое подразделение. В ответе возвращается идентификатор подразделения</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	/// <response code="409">Конфликт данных: В запросе переданы неуникальные ключи: неуникальное имя подразделения. Описание ошибки в теле ответа</response>
	[HttpPost("units/register")]
	[ProducesResponseType(typeof(int), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<int> RegisterUnit(RegisterUnitDto item)
	{
		// No unit exists yet to check, so creation is gated by the database-wide SSO check and
		// then the app-server-wide one. Either failure stops with 403 before the parent is looked
		// up.
		var result = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		result = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// A null ParentUnitId registers a header unit and skips the parent checks. Otherwise the
		// parent must exist (404) and pass its SSO check (403) before the name check runs.
		if (item.ParentUnitId != null)
		{
			if (GetUnitDaoById(item.ParentUnitId.Value) == null)
			{
				return NotFound($"Родительское подразделение с Id = {item.ParentUnitId.Value} не существует");
			}

			result = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.ParentUnitId.Value);
			if (result.IsFailure)
			{
				return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
			}
		}

		if (GetUnitDaoByNameAndParentUnitId(item.Name, item.ParentUnitId) != null)
		{
			var errorDetail = item.ParentUnitId != null ? $"Подразделение с {nameof(UnitDto.Name)} = {item.Name} уже существует в подразделении с Id = {item.ParentUnitId}" : $"Головное подразделение с {nameof(UnitDto.Name)} = {item.Name} уже существует";

			return Conflict(errorDetail);
		}

		// Starts as null and is filled by InsUpdDepartment. Its value is returned as the 200 body,
		// which is the new unit's id.
		object newUnitId = null;
		_orgStructureSystem.InsUpdDepartment(item.Name, item.ParentUnitId, item.Description, item.Code, item.Phone, item.WebPage, ref newUnitId);
		return Ok(newUnitId);
	}

	/// <summary>
	/// Расформирует подразделение
	/// </summary>
	/// <remarks>
	/// Если все установки приложения разрешают операцию, тогда будет возвращен код 200 OK, а указанное подразделение будет расформировано.
	/// Если расформировать указанное подразделение нельзя при текущей настройке приложения, то в этом случае возвращается код ошибки 403.
	/// <br />
	/// Пример возможных запретов приложения:
	/// <list type="bullet">
	/// <item>
	/// <description>Запрет удаления неустаревшего единицы структуры</description>
	/// </item>
	/// <item>
	/// <description>Запрет на удаление единицы структуры, синхронизированной с SSO</description>
	/// </item>
	/// </list>
	/// </remarks>
	/// <param name="id">Идентификатор подразделения</param>
	/// <response code="200">На сервере выполнено расформирование указанного подразделения</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpDelete("units/{id:int}/abolition")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	public IActionResult AbolitionUnit(int id)
	{
		// The unit must exist, and then the unit's own SSO lock is checked. Child units and posts
		// are not inspected here.
		if (GetUnitDaoById(id) == null)
		{
			return NotFound($"Подразделение с Id = {id} не существует");
		}

		var result = _accessSSOUnitSystem.CheckDoNotSyncSSOByUnit(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		_orgStructureSystem.DelDepartment(id);
		return Ok();
	}

	/// <summary>
	/// Обновляет данные подразделения
	/// </summary>
	/// <param name="id">Идентификатор подразделения</param>
	/// <param name="item">Новые свойства подразделения</param>
	/// <response code="200">На сервере выполнено обновление данных подразделения</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	/// <response code="409">Конфликт данных: В запросе переданы неуникальные ключи: неуникальное имя подразделения. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpPut("units/{id:int}/update-data")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	public IActionResult UpdateUnitData(int id, UpdateUnitDataDto item)
	{
		if (GetUnitDaoById(id) == null)
		{
			return NotFound($"Подразделение с Id = {id} не существует");
		}

		var result = _accessSSOUnitSystem.CheckDoNotSyncSSOByUnit(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// A null NewParentUnitId skips the parent checks, and the name check below then looks
		// among header units.
		if (item.NewParentUnitId != null)
		{
			if (GetUnitDaoById(item.NewParentUnitId.Value) == null)
			{
				return NotFound($"Родительское подразделение с Id = {item.NewParentUnitId.Value} не существует");
			}

			result = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.NewParentUnitId.Value);
			if (result.IsFailure)
			{
				return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
			}
		}

		var unitDao = GetUnitDaoByNameAndParentUnitId(item.NewName, item.NewParentUnitId);
		// A match is ignored when it is the unit being updated. For example, unit 7 "HR" under
		// unit 3, resent as "HR" under 3, is not a conflict. Only another unit with that name
		// under the target parent is.
		if (unitDao != null && unitDao.Id != id)
		{
			var errorDetail = item.NewParentUnitId != null ? $"Подразделение с {nameof(UpdateUnitDataDto.NewName)} = {item.NewName} уже существует в подразделении с Id = {item.NewParentUnitId.Value}" : $"Головное подразделение с {nameof(UpdateUnitDataDto.NewName)} = {item.NewName} уже существует";

			return Conflict(errorDetail);
		}

		// The variable is passed by ref already holding the unit's id, so InsUpdDepartment
		// receives the existing id. Whatever it writes back is not used, and the 200 response has
		// no body.
		object modifiedUnitId = id;
		_orgStructureSystem.InsUpdDepartment(item.NewName, item.NewParentUnitId, item.Description, item.Code, item.Phone, item.WebPage, ref modifiedUnitId);
		return Ok();
	}

	/// <summary>
	/// Получает все поздразделения
	/// </summary>
	/// <remarks>
	/// В зависимости от состояния приложения может возвращаться список подразделений в соответствии с представленением <see cref="UnitDto"/>.
	/// Тип подразделения (головное или нет) можно определить по значению признака <c>IsHeaderUnit</c>.
	/// У головного подразделения отсутствует идентификатор родительского подразделения, т.е. атрибут <c>ParentUnitId</c> имеет значение null.
	/// В возвращаемом объекте содержится информация состоянии подразделения (устарело или нет).
	/// Для устаревшего подразделения значение атрибута <c>Name</c> формируется следующим образом: "[{состояние_подразделения}-{имя_подразделения}]".
	/// Например, "[Удалено-HR]", где "Удалено" - причина устаревания подразделения, а "HR" - действительное имя подразделения.
	/// </remarks>
	/// <response code="200">Массив объектов представления подразделения <see cref="UnitDto"/></response>
	[TestCoverage("2.0", "3.0")]
	[HttpGet("units")]
	[ProducesResponseType(typeof(IEnumerable<UnitDto>), (int)HttpStatusCode.OK)]
	public ActionResult<IEnumerable<UnitDto>> GetUnits()
	{
		// Select is deferred, so mapping runs during serialization and any mapper exception
		// surfaces then.
		var units = GetAllUnitDaos().Select(MapUnitDaoToDto);
		return Ok(units);
	}

	/// <summary>
	/// Получает подразделение по идентификатору
	/// </summary>
	/// <remarks>
	/// В зависимости от состояния приложения может возвращаться подразделение в представленни <see cref="UnitDto"/>.
	/// Тип подразделения (головное или нет) можно определить по значению признака <c>IsHeaderUnit</c>.
	/// У головного подразделения отсутствует идентификатор родительского подразделения, т.е. атрибут <c>ParentUnitId</c> имеет значение null.
	/// В возвращаемом объекте содержится информация состоянии подразделения (устарело или нет).
	/// Для устаревшего подразделения значение атрибута <c>Name</c> формируется следующим образом: "[{состояние_подразделения}-{имя_подразделения}]".
	/// Например, "[Удалено-HR]", где "Удалено" - причина устаревания подразделения, а "HR" - действительное имя подразделения.
	/// </remarks>
	/// <response code="200">Объект представления подразделения <see cref="UnitDto"/></response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpGet("units/{id:int}")]
	[ProducesResponseType(typeof(UnitDto), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	public ActionResult<UnitDto> GetUnit(int id)
	{
		var unitDao = GetUnitDaoById(id);
		if (unitDao == null)
		{
			return NotFound($"Подразделение с Id = {id} не существует");
		}

		return Ok(MapUnitDaoToDto(unitDao));
	}

	/// <summary>
	/// Types 1, 2 and 3 are rejected, and every other Type is mapped as a user. PostId is copied
	/// from the row.
	/// </summary>
	protected static UserFromUnitDto MapUserDaoFromUnitToDto(UserDaoFromPost dao)
	{
		if (dao.Type == 1)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные должности в UserFromUnitDto");
		}

		if (dao.Type == 2 || dao.Type == 3)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные подразделения в UserFromUnitDto");
		}

		return new UserFromUnitDto
		{
			Id = dao.Id,
			Login = dao.Login,
			FullName = dao.FullName,
			IsDeputyPost = dao.UserPostIsDeputyPost == 1,
			PostId = dao.PostId,
		};
	}

	/// <summary>
	/// Types 0 and 1 are rejected. Type 3 marks a header unit and always gets a null ParentUnitId.
	/// Type 2 takes DepartmentParentId as its parent.
	/// </summary>
	protected static UnitDto MapUnitDaoToDto(UnitOrPostDao dao)
	{
		if (dao.Type == 0)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные пользователя в UnitDto");
		}

		if (dao.Type == 1)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные должности в UnitDto");
		}

		return new UnitDto
		{
			Id = dao.Id,
			Name = dao.Name,
			IsHeaderUnit = dao.Type == 3,
			ParentUnitId = dao.Type == 2 ? dao.DepartmentParentId : (int?)null,
			Phone = dao.Phone,
			WebPage = dao.WebPage,
			Code = dao.Code,
			Description = dao.Description,
			SSOGuid = dao.SSOGuid
		};
	}
	/// <summary>
	/// Only rows with Type 2 or 3 are kept, so the unit mappers and lookups never see user or post
	/// rows. The result is a materialized list.
	/// </summary>
	protected List<UnitOrPostDao> GetAllUnitDaos()
	{
		var daos = _orgStructureSystem.GetDepartmentTree(2).ReadToEnumerable<UnitOrPostDao>();
		return daos
			.Where(x => x.Type == 2 || x.Type == 3)
			.ToList();
	}

	/// <summary>
	/// Every lookup calls GetDepartmentTree again and scans the whole list. A request that checks a
	/// unit, its parent and a name does this three times.
	/// </summary>
	protected UnitOrPostDao GetUnitDaoById(int id)
	{
		return GetUnitDaoByPredicate(u => u.Id == id);
	}

	private UnitOrPostDao GetUnitDaoByNameAndParentUnitId(string name, int? parentUnitId)
	{
		// A null parent is matched as DepartmentParentId 0, so a header unit's name is checked
		// only against other rows whose DepartmentParentId is 0. The comparison is ordinal and
		// case-sensitive, so "HR" and "hr" under the same parent do not conflict.
		parentUnitId ??= 0;
		return GetUnitDaoByPredicate(u => u.Name == name && u.DepartmentParentId == parentUnitId);
	}

	private UnitOrPostDao GetUnitDaoByPredicate(Func<UnitOrPostDao, bool> predicate)
	{
		return GetAllUnitDaos().FirstOrDefault(predicate);
	}

	#endregion

	#region Posts

	/// <summary>
	/// Регистрирует должность
	/// </summary>
	/// <param name="item">Новая должность</param>
	/// <response code="200">На сервере зарегистрирована новая должность. В ответе возвращается идентификатор должности.</response>
	/// <response code="400">Ошибка в параметрах запроса. Параметры запроса описаны в теле ответа</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	/// <response code="409">Конфликт данных: В запросе переданы неуникальные ключи: неуникальное имя должности. Описание ошибки в теле ответа</response>
	[HttpPost("posts/register")]
	[ProducesResponseType(typeof(int), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<int> RegisterPost(RegisterPostDto item)
	{
		// This is checked before any lookup or SSO check, so the combination gives 400 even for a
		// missing or locked unit. A manager post must allow deputies. A non-manager post may have
		// either value.
		if (item.IsManager && !item.CanHaveDeputies)
		{
			return BadRequest("Руководящая должность всегда должна иметь возможность назначать должности-заместители");
		}

		// Creation is gated by the database-wide and app-server-wide SSO checks, as for units.
		// Either failure stops with 403 before the unit is looked up.
		var result = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		result = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		if (GetUnitDaoById(item.UnitId) == null)
		{
			return NotFound($"Подразделение с Id = {item.UnitId} не существует");
		}

		result = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.UnitId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		if (GetPostDaoByNameAndParentUnitId(item.Name, item.UnitId) != null)
		{
			return Conflict($"Должность с {nameof(RegisterPostDto.Name)} = {item.Name} уже существует в подразделении с Id = {item.UnitId}");
		}

		// Starts as null and is filled by InsUpdPosition2. Its value is returned as the 200 body,
		// which is the new post's id.
		object newPostId = null;
		// IsManager is passed as an int flag (1 or 0), while CanHaveDeputies is passed as the bool
		// itself.
		_orgStructureSystem.InsUpdPosition2(item.Name, item.Description, item.UnitId, item.Code,
			item.IsManager ? 1 : 0, item.CanHaveDeputies, ref newPostId);
		return Ok(newPostId);
	}

	/// <summary>
	/// Расформирует должность
	/// </summary>
	/// <remarks>
	/// Если все установки приложения разрешают операцию, тогда будет возвращен код 200 OK, а указанная должность будет расформирована.
	/// Если расформировать указанную должность нельзя при текущей настройке приложения, то в этом случае возвращается код ошибки 403.
	/// <br />
	/// Пример возможных запретов приложения:
	/// <list type="bullet">
	/// <item>
	/// <description>Запрет удаления неустаревшего единицы структуры</description>
	/// </item>
	/// <item>
	/// <description>Запрет на удаление единицы структуры, синхронизированной с SSO</description>
	/// </item>
	/// </list>
	/// </remarks>
	/// <param name="id">Идентификатор должности</param>
	/// <response code="200">На сервере выполнено расформирование указанной должности</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдена должность с заданным идентификатором. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpDelete("posts/{id:int}/abolition")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	public IActionResult AbolitionPost(int id)
	{
		// The post must exist, and then its own SSO lock is checked before DelRole is called with
		// the post id.
		if (GetPostDaoById(id) == null)
		{
			return NotFound($"Должность с Id = {id} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		_orgStructureSystem.DelRole(id);
		return Ok();
	}

	/// <summary>
	/// Обновляет данные должности
	/// </summary>
	/// <param name="id">Идентификатор должности</param>
	/// <param name="item">Новые свойства должности</param>
	/// <response code="200">На сервере выполнено обновление данных должности</response>
	/// <response code="400">Ошибка в параметрах запроса. Параметры запроса описаны в теле ответа</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдено подразделение с заданным идентификатором. Описание ошибки в теле ответа</response>
	/// <response code="409">Конфликт данных: В запросе переданы неуникальные ключи: неуникальное имя должности. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpPut("posts/{id:int}/update-data")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.BadRequest)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	public IActionResult UpdatePostData(int id, UpdatePostDataDto item)
	{
		// This is the same rule as in RegisterPost. It is checked first, so it wins over both 404
		// and 403.
		if (item.IsManager && !item.CanHaveDeputies)
		{
			return BadRequest("Руководящая должность всегда должна иметь возможность назначать должности-заместители");
		}

		if (GetPostDaoById(id) == null)
		{
			return NotFound($"Должность с Id = {id} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(id);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// The target unit is checked even when the post stays in its current unit. A post whose
		// unit fails CheckDoNotSyncSSOByParentUnit therefore cannot be edited at all.
		if (GetUnitDaoById(item.NewUnitId) == null)
		{
			return NotFound($"Подразделение с Id = {item.NewUnitId} не существует");
		}

		result = _accessSSOUnitSystem.CheckDoNotSyncSSOByParentUnit(item.NewUnitId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var postDao = GetPostDaoByNameAndParentUnitId(item.NewName, item.NewUnitId);
		// A match is ignored when it is the post itself, so resending a post's current name and
		// unit is not a conflict.
		if (postDao != null && postDao.Id != id)
		{
			return Conflict($"Должность с {nameof(UpdatePostDataDto.NewName)} = {item.NewName} уже существует в подразделении с Id = {item.NewUnitId}");
		}

		// The post's own id goes in by ref, and the value written back is not used.
		object modifiedPostId = id;
		_orgStructureSystem.InsUpdPosition2(item.NewName, item.Description, item.NewUnitId, item.Code, item.IsManager ? 1 : 0, item.CanHaveDeputies, ref modifiedPostId);
		return Ok();
	}

	/// <summary>
	/// Получает все должности
	/// </summary>
	/// <response code="200">Массив объектов представления должности <see cref="PostDto"/></response>
	[TestCoverage("2.0", "3.0")]
	[HttpGet("posts")]
	[ProducesResponseType(typeof(IEnumerable<PostDto>), (int)HttpStatusCode.OK)]
	public ActionResult<IEnumerable<PostDto>> GetPosts()
	{
		var units = GetAllPostDaos().Select(MapPostDaoToDto);
		return Ok(units);
	}

	/// <summary>
	/// Получает должность по идентификатору
	/// </summary>
	/// <response code="200">Объект представления должности <see cref="PostDto"/></response>
	/// <response code="404">Не найдено должность с заданным идентификатором. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpGet("posts/{id:int}")]
	[ProducesResponseType(typeof(PostDto), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	public ActionResult<PostDto> GetPost(int id)
	{
		var postDao = GetPostDaoById(id);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {id} не существует");
		}

		return Ok(MapPostDaoToDto(postDao));
	}

	/// <summary>
	/// Назначает роль на должность
	/// </summary>
	/// <remarks>
	/// Если все установки приложения разрешают операцию, тогда будет возвращен код 200 OK, а указанная роль будет добавлена указанной должности.
	/// Если назначить указанную роль на указанную должность нельзя при текущей настройке приложения, то в этом случае возвращается код ошибки 403.
	/// <br />
	/// Пример возможных запретов приложения:
	/// <list type="bullet">
	/// <item>
	/// <description>Запрет на редактирование состава сущности, синхронизированной с SSO</description>
	/// </item>
	/// </list>
	/// </remarks>
	/// <param name="postId">Идентификатор должности</param>
	/// <param name="roleId">Идентификатор роли</param>
	/// <response code="200">На сервере выполнено назначение роли на должность</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдена роль или должность с заданным идентификатором. Описание ошибки в теле ответа</response>
	/// <response code="409">Конфликт данных: Роль уже назначена</response>
	[TestCoverage("2.0", "3.0")]
	[HttpPost("posts/{postId:int}/roles/{roleId:int}/assign")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	public IActionResult AssignRoleToPost(int postId, int roleId)
	{
		if (GetPostDaoById(postId) == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var roleDao = GetRoleDaoById(roleId);
		if (roleDao == null)
		{
			return NotFound($"Роль с Id = {roleId} не существует");
		}

		result = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// The SSO checks for both the post and the role come before this. A locked post or role
		// therefore gives 403 even when the role is already assigned.
		var existingRoleIds = GetRoleDaosFromPostById(postId).Select(x => x.Id).ToList();
		if (existingRoleIds.Contains(roleId))
		{
			return Conflict($"Роль с Id = {roleId} уже назначена должности с Id = {postId}");
		}

		// The role is added, and later removed, by its Name rather than by roleId. That is why the
		// role row is loaded instead of only being checked for existence.
		_orgStructureSystem.AddRoleToPost(postId, roleDao.Name);
		return Ok();
	}

	/// <summary>
	/// Отменяет назначение роли на должность
	/// </summary>
	/// <remarks>
	/// Если все установки приложения разрешают операцию, тогда будет возвращен код 200 OK, а указанная роль будет удалена у указанной должности.
	/// Если удалить указанную роль у указанной должности нельзя при текущей настройке приложения, то в этом случае возвращается код ошибки 403.
	/// <br />
	/// Пример возможных запретов приложения:
	/// <list type="bullet">
	/// <item>
	/// <description>Запрет на редактирование состава сущности, синхронизированной с SSO</description>
	/// </item>
	/// </list>
	/// </remarks>
	/// <param name="postId">Идентификатор должности</param>
	/// <param name="roleId">Идентификатор роли</param>
	/// <response code="200">На сервере выполнено отмену назначения роли на должность</response>
	/// <response code="403">Ошибка доступа. Описание ошибки в теле ответа</response>
	/// <response code="404">Не найдена роль или должность с заданным идентификатором, либо роль не была назначена на должность. Описание ошибки в теле ответа</response>
	[TestCoverage("2.0", "3.0")]
	[HttpDelete("posts/{postId:int}/roles/{roleId:int}/cancel")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	public IActionResult CancelRoleFromPost(int postId, int roleId)
	{
		if (GetPostDaoById(postId) == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var roleDao = GetRoleDaoById(roleId);
		if (roleDao == null)
		{
			return NotFound($"Роль с Id = {roleId} не существует");
		}

		result = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var existingRoleIds = GetRoleDaosFromPostById(postId).Select(x => x.Id).ToList();
		// Removing a role that is not assigned to the post gives 404, and DelPostRole is not
		// called.
		if (!existingRoleIds.Contains(roleId))
		{
			return NotFound($"Роль с Id = {roleId} не назначена должности с Id = {postId}");
		}

		// The role is removed by its Name, as in AssignRoleToPost.
		_orgStructureSystem.DelPostRole(postId, roleDao.Name);
		return Ok();
	}

	/// <summary>
	/// Получает список ролей должности
	/// </summary>
	/// <param name="id">Идентификатор должности</param>
	/// <response code="200">Список ролей. Каждая роль в представлении <see cref="RoleFromPostDto"/>. Атрибут <c>IsAdmin</c> для роли является положительным (true), если роль является администраторской. Атрибут <c>IsSystem</c> для роли является положительным (true), если роль является системной</response>
	/// <response code="404">Не найдена должность с данным идентификатором. Параметры запроса описаны в теле ответа</response>
	[HttpGet("posts/{id:int}/roles")]
	[ProducesResponseType(typeof(IEnumerable<RoleFromPostDto>), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<IEnumerable<RoleFromPostDto>> GetPostRoles(int id)
	{
		var postDao = GetPostDaoById(id);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {id} не существует");
		}

		var roleDaos = GetRoleDaosFromPostById(id);

		var result = roleDaos.Select(MapRoleDaoFromPostToDto);

		return Ok(result);
	}

	/// <summary>
	/// Назначает должность-заместитель на должность
	/// </summary>
	/// <param name="postId">Идентификатор должности</param>
	/// <param name="deputyPostId">Идентификатор должности-заместителя</param>
	/// <response code="200">Должность-заместитель успешно назначена на должность</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найдена должность или должность-заместитель с данным идентификатором. Параметры запроса описаны в теле ответа</response>
	/// <response code="409">Должность-заместитель уже назначена на данную должность. Параметры запроса описаны в теле ответа</response>
	[HttpPost("posts/{postId:int}/deputy-posts/{deputyPostId:int}/assign")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Conflict)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult AssignDeputyPostToPost(int postId, int deputyPostId)
	{
		var postDao = GetPostDaoById(postId);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var deputyPostDao = GetPostDaoById(deputyPostId);
		if (deputyPostDao == null)
		{
			return NotFound($"Замещающая должность с Id = {deputyPostId} не существует");
		}

		// The deputy post's own SSO lock is checked too, so both ends of the link must be
		// editable.
		result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(deputyPostId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		// A deputy post already linked gives 409, and AddReplRole is not called.
		var existingDeputyPostIds = GetDeputyPostDaosFromPostById(postId).Select(x => x.Id).ToList();
		if (existingDeputyPostIds.Contains(deputyPostId))
		{
			return Conflict($"Замещающая должность с Id = {deputyPostId} уже назначена должности с Id = {postId}");
		}

		_orgStructureSystem.AddReplRole(postId, deputyPostId);
		return Ok();
	}

	/// <summary>
	/// Отменяет назначение должности-заместителя на должность
	/// </summary>
	/// <param name="postId">Идентификатор должности</param>
	/// <param name="deputyPostId">Идентификатор должности-заместителя</param>
	/// <response code="200">Должность-заместитель успешно отменено на должность</response>
	/// <response code="403">Ошибка доступа. Параметры запроса описаны в теле ответа</response>
	/// <response code="404">Не найдена должность или должность-заместитель с данным идентификатором или должность-заместитель не назначалась на данную должность. Параметры запроса описаны в теле ответа</response>
	[HttpDelete("posts/{postId:int}/deputy-posts/{deputyPostId:int}/cancel")]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.Forbidden)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public IActionResult CancelDeputyPostFromPost(int postId, int deputyPostId)
	{
		var postDao = GetPostDaoById(postId);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {postId} не существует");
		}

		var result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(postId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var deputyPostDao = GetPostDaoById(deputyPostId);
		if (deputyPostDao == null)
		{
			return NotFound($"Замещающая должность с Id = {deputyPostId} не существует");
		}

		result = _accessSSOPostSystem.CheckDoNotSyncSSOByPost(deputyPostId);
		if (result.IsFailure)
		{
			return StatusCode((int)HttpStatusCode.Forbidden, result.Error);
		}

		var existingDeputyPostIds = GetDeputyPostDaosFromPostById(postId).Select(x => x.Id).ToList();
		// Removing a deputy link that does not exist gives 404 rather than a silent success.
		if (!existingDeputyPostIds.Contains(deputyPostId))
		{
			return NotFound($"Замещающая должность с Id = {deputyPostId} не назначена должности с Id = {postId}");
		}

		_orgStructureSystem.DelReplRole(postId, deputyPostId);
		return Ok();
	}

	/// <summary>
	/// Получает список должностей-запасников должности
	/// </summary>
	/// <param name="id">Идентификатор должности</param>
	/// <response code="200">Список должностей-запасников. Каждая должность-запасник в представлении <see cref="DeputyPostDto"/>. Атрибут <c>IsManager</c> для должности-запасника является положительным (true), если она является руководящей</response>
	/// <response code="404">Не найдена должность с данным идентификатором. Параметры запроса описаны в теле ответа</response>
	[HttpGet("posts/{id:int}/deputy-posts")]
	[ProducesResponseType(typeof(IEnumerable<DeputyPostDto>), (int)HttpStatusCode.OK)]
	[ProducesResponseType(typeof(string), (int)HttpStatusCode.NotFound)]
	[TestCoverage("2.0", "3.0")]
	public ActionResult<IEnumerable<DeputyPostDto>> GetDeputyPostsFromPost(int id)
	{
		var postDao = GetPostDaoById(id);
		if (postDao == null)
		{
			return NotFound($"Должность с Id = {id} не существует");
		}

		var dao = GetDeputyPostDaosFromPostById(id);

		var result = dao.Select(MapDeputyPostDaoToDto);

		return Ok(result);
	}

	private List<RoleDaoFromPost> GetRoleDaosFromPostById(int id)
	{
		var daos = _orgStructureSystem.GetUserGroups(id, 1).ReadToEnumerable<RoleDaoFromPost>();
		return daos.ToList();
	}

	private List<DeputyPostDao> GetDeputyPostDaosFromPostById(int id)
	{
		var daos = _orgStructureSystem.GetReplRoles(id).ReadToEnumerable<DeputyPostDao>();
		return daos.ToList();
	}

	/// <summary>
	/// IsAdmin and IsSystem are copied as they are. Only IsDeputyRole is converted from an int, and
	/// it is true only for 1.
	/// </summary>
	private static RoleFromPostDto MapRoleDaoFromPostToDto(RoleDaoFromPost dao)
	{
		return new RoleFromPostDto
		{
			Id = dao.Id,
			Name = dao.Name,
			IsAdmin = dao.IsAdmin,
			IsSystem = dao.IsSystem,
			IsDeputyRole = dao.IsDeputyRole == 1,
		};
	}

	/// <summary>
	/// Path becomes FullPathToDeputyPost. IsManager is true only for 1.
	/// </summary>
	private static DeputyPostDto MapDeputyPostDaoToDto(DeputyPostDao dao)
	{
		return new DeputyPostDto
		{
			Id = dao.Id,
			Name = dao.Name,
			FullPathToDeputyPost = dao.Path,
			IsManager = dao.IsManager == 1
		};
	}

	/// <summary>
	/// The Type rules are the same as in MapUserDaoFromUnitToDto, but PostId is not copied.
	/// </summary>
	protected static UserFromPostDto MapUserDaoFromPostToDto(UserDaoFromPost dao)
	{
		if (dao.Type == 1)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные должности в UserFromPostDto");
		}

		if (dao.Type == 2 || dao.Type == 3)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные подразделения в UserFromPostDto");
		}

		return new UserFromPostDto
		{
			Id = dao.Id,
			Login = dao.Login,
			FullName = dao.FullName,
			IsDeputyPost = dao.UserPostIsDeputyPost == 1
		};
	}
	/// <summary>
	/// Types 0, 2 and 3 are rejected. A null PostIsManager maps to IsManager false. For both flags
	/// only 1 counts as true.
	/// </summary>
	protected PostDto MapPostDaoToDto(UnitOrPostDao dao)
	{
		if (dao.Type == 0)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные пользователя в PostDto");
		}

		if (dao.Type == 2 || dao.Type == 3)
		{
			throw new InvalidOperationException("Ошибка маппинга: Попытка преобразовать данные подразделения в PostDto");
		}

		return new PostDto
		{
			Id = dao.Id,
			Name = dao.Name,
			UnitId = dao.DepartmentParentId,
			Code = dao.Code,
			Description = dao.Description,
			IsManager = dao.PostIsManager.GetValueOrDefault() == 1,
			FullPathToPost = dao.FullPathToPost,
			CanHaveDeputies = dao.PostCanHaveDeputies == 1,
			SSOGuid = dao.SSOGuid
		};
	}

	/// <summary>
	/// Only Type 1 rows are kept, and the post lookups and MapPostDaoToDto rely on that.
	/// </summary>
	protected List<UnitOrPostDao> GetAllPostDaos()
	{
		var daos = _orgStructureSystem.GetDepartmentTree(5).ReadToEnumerable<UnitOrPostDao>();
		return daos
			.Where(x => x.Type == 1)
			.ToList();
	}

	/// <summary>
	/// Each call fetches the full post list anew, so AssignDeputyPostToPost does this twice.
	/// </summary>
	protected UnitOrPostDao GetPostDaoById(int id)
	{
		return GetPostDaoByPredicate(p => p.Id == id);
	}

	/// <summary>
	/// Posts always sit in a unit, so parentUnitId is not nullable and there is no substitution of
	/// 0 as there is for units.
	/// </summary>
	private UnitOrPostDao GetPostDaoByNameAndParentUnitId(string name, int parentUnitId)
	{
		return GetPostDaoByPredicate(p => p.Name == name && p.DepartmentParentId == parentUnitId);
	}

	private UnitOrPostDao GetPostDaoByPredicate(Func<UnitOrPostDao, bool> predicate)
	{
		return GetAllPostDaos().FirstOrDefault(predicate);
	}

	/// <summary>
	/// Returns direct children only. Posts in units nested under parentUnitId are not included.
	/// </summary>
	protected List<UnitOrPostDao> GetPostDaosByParentUnitId(int parentUnitId)
	{
		return GetAllPostDaos().Where(x => x.DepartmentParentId == parentUnitId).ToList();
	}

	#endregion
}
