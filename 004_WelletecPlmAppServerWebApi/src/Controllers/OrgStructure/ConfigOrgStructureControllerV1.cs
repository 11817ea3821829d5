/*
 * Exposes HTTP endpoints under api/OrgStructure for registering, changing, listing and removing
 * users and roles, and for linking users to roles. Role changes and every user change except
 * registration go through the org-structure contract. Each mutating endpoint first checks that the
 * target exists, then runs an SSO check whose failed Result becomes a 403 with its Error text, and
 * only then calls the contract. Lookups by id, login or name all load the full user or role list
 * and filter it in memory, so each lookup is a fresh full read. Routes address users and roles by
 * id, but the contract calls take a login or role name, so the stored record is resolved first and
 * its Login or Name is passed on.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.OrgStructure;

/// <summary>
/// Организационная структура
/// </summary>
[Tags("OrgStructure")]
[Route("api/OrgStructure")]
[ApiVersion("1.0")]
public class ConfigOrgStructureControllerV1 : ApiController
{
    /// <summary>
    /// Supplies the user, role and user-role lists, and receives every create, update, delete and
    /// membership call made here.
    /// </summary>
    protected readonly IOrgStructureContract _orgStructureSystem;
    /// <summary>
    /// Read only to fetch profiles when UpdateUserData checks that the requested profile name
    /// exists.
    /// </summary>
    protected readonly IDisplayOptionsContract _displayOptionsSystem;

    /// <summary>
    /// Global SSO checks, one for the database and one for the app server, used by RegisterUser and
    /// RegisterRole, where no existing user or role id is available yet.
    /// </summary>
    protected readonly IMainAccessSSO _mainAccessSSOSystem;
    /// <summary>
    /// Per-user SSO check, called with the user id before any change to that user or to that user's
    /// role membership.
    /// </summary>
    protected readonly IAccessSSOUser _accessSSOUserSystem;
    /// <summary>
    /// Per-role SSO check, called with the role id before a role is changed, abolished or assigned
    /// to or removed from a user.
    /// </summary>
    protected readonly IAccessSSORole _accessSSORoleSystem;
    protected readonly IAccessSSOPost _accessSSOPostSystem;
    protected readonly IAccessSSOUnit _accessSSOUnitSystem;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="orgStructureSystem"></param>
    /// <param name="displayOptionsSystem"></param>
    public ConfigOrgStructureControllerV1(
        IOrgStructureContract orgStructureSystem, 
        IDisplayOptionsContract displayOptionsSystem,
        IMainAccessSSO mainAccessSSOSystem,
        IAccessSSOUser accessSSOUserSystem,
        IAccessSSORole accessSSORoleSystem,
        IAccessSSOPost accessSSOPostSystem,
        IAccessSSOUnit accessSSOUnitSystem)
    {
        // Every dependency is required, so a missing registration fails when the controller is
        // built rather than on the first request that uses it.
        _orgStructureSystem = orgStructureSystem ?? 
            throw new ArgumentNullException(nameof(orgStructureSystem));
        _displayOptionsSystem = displayOptionsSystem ?? 
            throw new ArgumentNullException(nameof(displayOptionsSystem));

        _mainAccessSSOSystem = mainAccessSSOSystem ??
            throw new ArgumentNullException(nameof(mainAccessSSOSystem));
        _accessSSOUserSystem = accessSSOUserSystem ??
            throw new ArgumentNullException(nameof(accessSSOUserSystem));
        _accessSSORoleSystem = accessSSORoleSystem ??
            throw new ArgumentNullException(nameof(accessSSORoleSystem));
        _accessSSOPostSystem = accessSSOPostSystem ??
            throw new ArgumentNullException(nameof(accessSSOPostSystem));
        _accessSSOUnitSystem = accessSSOUnitSystem ??
            throw new ArgumentNullException(nameof(accessSSOUnitSystem));
    }

    #region методы из сервиса AUsers

    /// <summary>
    /// Регистрация пользователя
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("users/register")]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    public ActionResult<int> RegisterUser(RegisterUserDto item)
    {
        // The login format is checked only when NT authentication is requested; other logins go on
        // without a format check.
        if (item.UseNtAuthentification)
        {
            var ntAuthValidationResult = NtUserValidator.ValidateNtUserLogin(item.Login);
            if (ntAuthValidationResult.IsFailure)
                return BadRequest(ntAuthValidationResult.Error);
        }

        // Both global checks must pass, and the database check runs first, so its error is the one
        // returned when both fail.
        var doNotSyncSSOResultByDatabase = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
        if (doNotSyncSSOResultByDatabase.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResultByDatabase.Error);
        var doNotSyncSSOResultByAppServer = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
        if (doNotSyncSSOResultByAppServer.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResultByAppServer.Error);

        // The duplicate check uses C# string ==, an exact, case-sensitive comparison over all
        // users, so "Ivanov" and "ivanov" are treated as different logins.
        var userDao = GetUserDaoByLogin(item.Login);
        if (userDao is not null)
            return Conflict($"Пользователь с {nameof(item.Login)} = {item.Login} уже существует");
        // Both out values are discarded and the returned object is cast to int to become the new
        // user id; the NT flag goes in as an int, and MapUserDaoToDto later reads it back as
        // IsOsUser == 1.
        var userId = (int)_orgStructureSystem.CreateUser(
            out object _,
            out object _,
            item.Login,
            item.Password,
            item.FullName,
            item.UserDirectoryPath,
            null,
            item.Email,
            item.UseNtAuthentification.ToInt());
        // The 200 body is the new user id.
        return Ok(userId);
    }

    /// <summary>
    /// Увольнение пользователя
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpDelete("users/{id:int}/dismiss")]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public IActionResult DismissUser(int id)
    {
        // The existence check comes before the SSO check, so an unknown id gives 404 rather than
        // 403.
        var userDao = GetUserDaoById(id);
        if (userDao is null)
            return NotFound($"Пользователь с Id = {id} не существует");
        var doNotSyncSSOResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (doNotSyncSSOResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResult.Error);
        // The contract drops the user by the stored login, not by the route id.
        _orgStructureSystem.DropUser(out object _, out object _, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Внесение изменений о пользователе
    /// </summary>
    /// <param name="id">ID пользователя, изменения которого вносятся</param>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPut("users/{id:int}/update-data")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    public IActionResult UpdateUserData(int id, UpdateUserDataDto item)
    {
        // Unlike RegisterUser, the login checked here is NewLogin, the value that will be stored.
        if (item.UseNtAuthentification)
        {
            // NewLogin должен соответствовать формату Windows-логина.
            var ntAuthValidationResult = NtUserValidator.ValidateNtUserLogin(item.NewLogin);
            if (ntAuthValidationResult.IsFailure)
                return BadRequest(ntAuthValidationResult.Error);
        }

        // Проверка наличия профиля.
        var userProfileDao = GetUserProfileDaoByName(item.Profile);
        // The profile check runs before the user lookup, so a request with both a bad profile and
        // a bad user id reports the profile.
        if (userProfileDao is null)
            return NotFound($"Профиль с Name = {item.Profile} не существует");
        // Обязательность существования пользователя.
        var userDao = GetUserDaoById(id);

        if (userDao is null)
            return NotFound($"Пользователь с Id = {id} не существует");
        // Blocks the update with 403 when the SSO check for this user fails.
        var doNotSyncSSOResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (doNotSyncSSOResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResult.Error);
        // A match is a conflict only if it belongs to another user. For example, if user 5 keeps
        // its own login "x", the lookup finds user 5 and the update goes on; if user 7 already has
        // "x", the result is 409.
        var otherUserDao = GetUserDaoByLogin(item.NewLogin);
        if (otherUserDao is not null && otherUserDao.Id != id)
            return Conflict($"Пользователь с {nameof(item.NewLogin)} = {item.NewLogin} уже существует");

        // The user is identified by its current login from the record, and the new profile is
        // passed by name as given in the request.
        _orgStructureSystem.UpdUser(
            userDao.Login,
            item.NewLogin,
            item.NewPassword,
            item.FullName,
            item.UserDirectoryPath,
            null,
            item.Email,
            item.UseNtAuthentification.ToInt(),
            item.Phone,
            item.Skype,
            item.InstantMessagingService,
            item.WebPage,
            item.Description,
            item.Profile);
        return Ok();
    }

    /// <summary>
    /// Получение перечня пользователей
    /// </summary>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("users")]
    [ProducesResponseType(typeof(IEnumerable<UserDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<UserDto>> GetUsers()
    {
        // Every user is returned; Select is lazy, so the mapping runs when the result is
        // enumerated for the response.
        var daos = GetAllUserDaos();
        var result = daos.Select(MapUserDaoToDto);
        return Ok(result);
    }

    /// <summary>
    /// Получение данных о пользователе
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("users/{id:int}")]
    [ProducesResponseType(typeof(UserDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<UserDto> GetUser(int id)
    {
        // The same full-list lookup as the mutating endpoints, but with no SSO check, since
        // nothing is changed.
        var dao = GetUserDaoById(id);
        if (dao is null)
            return NotFound($"Пользователь с Id = {id} не существует");
        return Ok(MapUserDaoToDto(dao));
    }

    /// <summary>
    /// Установка состояния пользователя
    /// </summary>
    /// <param name="id"></param>
    /// <param name="item"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPut("users/{id:int}/status")]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public IActionResult SetUserStatus(int id, SetUserStatusDto item)
    {
        // Enum.IsDefined rejects any integer that matches no declared UserStatuses member, and the
        // 400 message shows that raw number.
        if (!Enum.IsDefined(item.NewStatus))
            return BadRequest($@"""{nameof(UserStatuses)}"" = {(int)item.NewStatus} не существует");

        var userDao = GetUserDaoById(id);
        if (userDao is null)
            return NotFound($"Пользователь с Id = {id} не существует");

        // The status check comes before this SSO check, so an undefined status gives 400 even for
        // a user blocked by SSO.
        var doNotSyncSSOResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (doNotSyncSSOResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResult.Error);

        // The status is passed as its underlying int, the same form MapUserDaoToDto casts back to
        // UserStatuses.
        _orgStructureSystem.SetUserStatus(id, (int)item.NewStatus);
        return Ok();
    }

    /// <summary>
    /// Назначение роли пользователю
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="roleId"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("users/{userId:int}/roles/{roleId:int}/assign")]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    public IActionResult AssignRoleToUser(int userId, int roleId)
    {
        // The checks run in this order: user exists, user SSO, role exists, role SSO, then
        // membership. So for a blocked user and a missing role the answer is 403, not 404.
        var userDao = GetUserDaoById(userId);
        if (userDao is null)
            return NotFound($"Пользователь с Id = {userId} не существует");
        var doNotSyncUserResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
        if (doNotSyncUserResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncUserResult.Error);

        var roleDao = GetRoleDaoById(roleId);
        if (roleDao is null)
            return NotFound($"Роль с Id = {roleId} не существует");
        var doNotSyncRoleResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
        if (doNotSyncRoleResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncRoleResult.Error);

        // Current membership is read from the user's role list and compared by role id.
        var daos = GetRoleDaosFromUserById(userId);
        var userRoleIdentity = daos.Select(x => x.Id).ToList();
        if (userRoleIdentity.Contains(roleId))
            return Conflict($"Роль с Id = {roleId} уже назначена пользователю с Id = {userId}");
        // The contract links the role by name and the user by login, both taken from the stored
        // records.
        _orgStructureSystem.AddUserToGroup(roleDao.Name, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Отмена роли у пользователя
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="roleId"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpDelete("users/{userId:int}/roles/{roleId}/cancel")]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public IActionResult CancelRoleFromUser(int userId, int roleId)
    {
        var userDao = GetUserDaoById(userId);
        if (userDao is null)
            return NotFound($"Пользователь с Id = {userId} не существует");
        // The user's SSO check runs before the role is looked up, the same order as in
        // AssignRoleToUser.
        var doNotSyncUserResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
        if (doNotSyncUserResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncUserResult.Error);

        var roleDao = GetRoleDaoById(roleId);
        if (roleDao is null)
            return NotFound($"Роль с Id = {roleId} не существует");
        var doNotSyncRoleResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
        if (doNotSyncRoleResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncRoleResult.Error);

        var daos = GetRoleDaosFromUserById(userId);
        var userRoleIdentity = daos.Select(x => x.Id).ToList();
        // Removing a role the user does not hold gives 404, while assigning a role already held
        // gives 409.
        if (!userRoleIdentity.Contains(roleId))
            return NotFound($"Роль с Id = {roleId} не назначена пользователю с Id = {userId}");
        // Membership is removed by role name and user login, as when it is added.
        _orgStructureSystem.DelUserFromGroup(roleDao.Name, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Получение списка ролей пользователя
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("users/{id:int}/roles")]
    [ProducesResponseType(typeof(IEnumerable<RoleFromUserDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<IEnumerable<RoleFromUserDto>> GetUserRoles(int id)
    {
        // A missing user gives 404; a user with no roles gives 200 with an empty list.
        var userDao = GetUserDaoById(id);
        if (userDao is null)
            return NotFound($"Пользователь с Id = {id} не существует");
        var daos = GetRoleDaosFromUserById(id);
        var result = daos.Select(MapRoleDaoFromUserToDto);
        return Ok(result);
    }

    /// <summary>
    /// Builds the API view of a user: int flags become booleans, and the main post and GUIDs become
    /// optional values.
    /// </summary>
    protected static UserDto MapUserDaoToDto(UserDao dao)
    {
        // MainPost stays null when the record has no MainPostId, so FullPathToMainPost is dropped
        // in that case.
        UserMainPostDto mainPostDto = null;
        if (dao.MainPostId.HasValue)
        {
            mainPostDto = new()
            {
                Id = dao.MainPostId.Value,
                FullPathToMainPost = dao.FullPathToMainPost
            };
        }

        // Each int flag counts as true only when it equals 1, so 0 or any other value gives false.
        // GUID strings go through new Guid(string), which throws FormatException on malformed
        // text, while null stays null.
        return new UserDto()
        {
            Id = dao.Id,
            Login = dao.Login,
            FullName = dao.FullName,
            Email = dao.Email,
            UserDirectoryPath = dao.UserDirectory,
            Profile = new()
            {
                Id = dao.ProfileId,
                Name = dao.ProfileName
            },
            UseNtAuthentification = dao.IsOsUser == 1,
            Phone = dao.Phone,
            Skype = dao.Skype,
            InstantMessagingService = dao.InstantMessagingService,
            WebPage = dao.WebPage,
            Description = dao.Description,
            Status = (UserStatuses)dao.Status,
            MainPost = mainPostDto,
            IsAdmin = dao.IsAdmin == 1,
            UserIsMissing = dao.IsMissingUser == 1,
            UserHasPassword = dao.HasPassword == 1,
            LastLoginDate = dao.LastLoginDate,
            Guid = (dao.Guid == null) ? null : new(dao.Guid),
            SSOGuid = (dao.SSOGuid == null) ? null : new(dao.SSOGuid),
        };
    }

    #endregion

    #region методы, готовящие результат GetUsers() и GetUser()

    /// <summary>
    /// The source for every user lookup; it is read in full and materialized on each call.
    /// </summary>
    protected List<UserDao> GetAllUserDaos()
    {
        var rawResult = _orgStructureSystem.GetUsers().ReadToEnumerable<UserDao>(true).ToList();
        return rawResult;
    }

    /// <summary>
    /// Reloads all users, so an endpoint that looks up by id and then by login reads the list
    /// twice.
    /// </summary>
    protected UserDao GetUserDaoById(int id)
    {
        return GetUserDaoByPredicate(u => u.Id == id);
    }

    /// <summary>
    /// Exact, case-sensitive login match over the freshly loaded list.
    /// </summary>
    protected UserDao GetUserDaoByLogin(string login)
    {
        return GetUserDaoByPredicate(u => u.Login == login);
    }

    /// <summary>
    /// Returns the first match in the order the contract gives, or null when none matches; callers
    /// turn null into 404 or treat it as "login free".
    /// </summary>
    private UserDao GetUserDaoByPredicate(Func<UserDao, bool> predicate)
    {
        var daos = GetAllUserDaos();
        var dao = daos.FirstOrDefault(predicate);
        return dao;
    }

    /// <summary>
    /// Profiles are matched by exact name; null leads UpdateUserData to answer 404.
    /// </summary>
    private UserProfileDao GetUserProfileDaoByName(string name)
    {
        var rawResult = _displayOptionsSystem.GetProfiles().ReadToEnumerable<UserProfileDao>();
        var dao = rawResult.FirstOrDefault(x => x.Name == name);
        return dao;
    }

    /// <summary>
    /// Reads the roles linked to the given user id; callers use it both for listing and for
    /// checking membership by id.
    /// </summary>
    private List<RoleDaoFromUser> GetRoleDaosFromUserById(int id)
    {
        var rawResult = _orgStructureSystem.GetUserGroups(id, 0).ReadToEnumerable<RoleDaoFromUser>().ToList();
        return rawResult;
    }

    /// <summary>
    /// IsDeputyRole becomes true only when it equals 1; IsAdmin and IsSystem are copied without
    /// conversion.
    /// </summary>
    private static RoleFromUserDto MapRoleDaoFromUserToDto(RoleDaoFromUser dao)
    {
        return new()
        {
            Id = dao.Id,
            Name = dao.Name,
            IsAdmin = dao.IsAdmin,
            IsSystem = dao.IsSystem,
            IsDeputyRole = dao.IsDeputyRole == 1
        };
    }

    #endregion

    #region методы из сервиса AGroups

    /// <summary>
    /// Регистрация роли
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPost("roles/register")]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    public ActionResult<int> RegisterRole(RegisterRoleDto item)
    {
        // The same two global SSO checks, in the same order and with the same 403 result, as in
        // RegisterUser.
        var doNotSyncSSOResultByDatabase = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
        if (doNotSyncSSOResultByDatabase.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResultByDatabase.Error);
        var doNotSyncSSOResultByAppServer = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
        if (doNotSyncSSOResultByAppServer.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResultByAppServer.Error);

        // The duplicate role check is an exact, case-sensitive name match.
        var roleDao = GetRoleDaoByName(item.Name);
        if (roleDao is not null)
            return Conflict($"Роль с {nameof(item.Name)} = {item.Name} уже существует");
        // NewGroup's result is not used; the id returned to the caller is read back by looking up
        // the role by name after creation.
        _orgStructureSystem.NewGroup(item.Name, item.FullName, item.IsAdmin);
        roleDao = GetRoleDaoByName(item.Name);
        return Ok(roleDao.Id);
    }

    /// <summary>
    /// Упразднение роли
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpDelete("roles/{id:int}/abolition")]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public IActionResult AbolitionRole(int id)
    {
        // The existence check runs before the SSO check, so an unknown id gives 404 rather than
        // 403.
        var roleDao = GetRoleDaoById(id);
        if (roleDao is null)
            return NotFound($"Роль с Id = {id} не существует");
        var doNotSyncSSOResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(id);
        if (doNotSyncSSOResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResult.Error);
        // The role is deleted by its stored name.
        _orgStructureSystem.DelGroup(roleDao.Name);
        return Ok();
    }

    /// <summary>
    /// Внесение изменений о роли
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpPut("roles/{id:int}/update-data")]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    public IActionResult UpdateRoleData(int id, UpdateRoleDataDto item)
    {
        // The order is existence, SSO, then name conflict, matching UpdateUserData.
        var roleDao = GetRoleDaoById(id);
        if (roleDao is null)
            return NotFound($"Роль с Id = {id} не существует");
        var doNotSyncSSOResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(id);
        if (doNotSyncSSOResult.IsFailure)
            return StatusCode(StatusCodes.Status403Forbidden, doNotSyncSSOResult.Error);
        // Keeping a role's current name is not a conflict, since the match has the same id; a name
        // held by another role gives 409.
        var otherRoleDao = GetRoleDaoByName(item.NewName);
        if (otherRoleDao is not null && otherRoleDao.Id != id)
            return Conflict($"Роль с {nameof(item.NewName)} = {item.NewName} уже существует");
        // The role is identified by its current name, and NewName replaces it.
        _orgStructureSystem.UpdateGroup(roleDao.Name, item.NewName, item.FullName, item.IsAdmin);
        return Ok();
    }

    /// <summary>
    /// Получение перечня ролей
    /// </summary>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("roles")]
    [ProducesResponseType(typeof(IEnumerable<RoleDto>), StatusCodes.Status200OK)]
    public ActionResult<IEnumerable<RoleDto>> GetRoles()
    {
        // Returns every role; the mapping is deferred until the result is enumerated.
        var daos = GetAllRoleDaos();
        var result = daos.Select(MapRoleDaoToDto);
        return Ok(result);
    }

    /// <summary>
    /// Получение данных о роли
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    [TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("roles/{id:int}")]
    [ProducesResponseType(typeof(RoleDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    public ActionResult<RoleDto> GetRole(int id)
    {
        // Read-only lookup with no SSO check; an unknown id gives 404.
        var dao = GetRoleDaoById(id);
        if (dao is null)
            return NotFound($"Роль с Id = {id} не существует");
        return Ok(MapRoleDaoToDto(dao));
    }

    /// <summary>
    /// FullName is filled from the stored Description, IsSystem becomes true only when it equals 1,
    /// and IsAdmin and SSOGuid are copied as they are.
    /// </summary>
    protected static RoleDto MapRoleDaoToDto(RoleDao dao)
    {
        return new()
        {
            Id = dao.Id,
            Name = dao.Name,
            FullName = dao.Description,
            IsAdmin = dao.IsAdmin,
            IsSystem = dao.IsSystem == 1,
            SSOGuid = dao.SSOGuid
        };
    }

    #endregion

    #region методы, готовящие результат GetRoles() и GetRole()

    /// <summary>
    /// The source for every role lookup, read in full and materialized on each call.
    /// </summary>
    protected List<RoleDao> GetAllRoleDaos()
    {
        var rawResult = _orgStructureSystem.GetGroups().ReadToEnumerable<RoleDao>().ToList();
        return rawResult;
    }

    /// <summary>
    /// Reloads all roles on every call, so assigning or removing a role reads the role list again.
    /// </summary>
    protected RoleDao GetRoleDaoById(int id)
    {
        return GetRoleDaoByPredicate(r => r.Id == id);
    }

    /// <summary>
    /// Exact, case-sensitive name match; RegisterRole calls this both before and after creating the
    /// role.
    /// </summary>
    protected RoleDao GetRoleDaoByName(string name)
    {
        return GetRoleDaoByPredicate(r => r.Name == name);
    }

    /// <summary>
    /// Returns the first role that matches in the contract's order, or null when none does.
    /// </summary>
    private RoleDao GetRoleDaoByPredicate(Func<RoleDao, bool> predicate)
    {
        var daos = GetAllRoleDaos();
        var dao = daos.FirstOrDefault(predicate);
        return dao;
    }

    #endregion
}
