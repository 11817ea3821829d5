/*
 * Exposes ASP.NET Core HTTP endpoints that create, read, change and remove users and roles, and
 * that add roles to users or take them away, by calling the org-structure and display-options
 * contracts. Every lookup reads the whole list of users, roles or profiles from a contract and
 * filters it in memory, so each request sees current data and nothing is cached between calls.
 * Each endpoint that changes data checks its input, finds the target by id, asks the SSO access
 * services whether the change is blocked, and checks for a uniqueness conflict. Only then does it
 * call the contract, so a rejected request changes nothing. Registration has no existing entity to
 * ask about, so it checks the database-wide and app-server-wide sync flags instead of a per-entity
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.ServiceModel;
using Asp.Versioning;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer;

/// <summary>
/// The [controller] token resolves to the class name without its "Controller" suffix, so every
/// route below starts at api/OrgStructure.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class OrgStructureController : ApiController
{
    /// <summary>
    /// These dependencies are assigned only in the constructor and are never null afterwards, so
    /// the methods use them without null checks.
    /// </summary>
    protected readonly IOrgStructureContract _orgStructureSystem;
    protected readonly IDisplayOptionsContract _displayOptionsSystem;
    protected readonly IMainAccessSSO _mainAccessSSOSystem;
    protected readonly IAccessSSOUser _accessSSOUserSystem;
    protected readonly IAccessSSORole _accessSSORoleSystem;
    protected readonly IAccessSSOPost _accessSSOPostSystem;
    protected readonly IAccessSSOUnit _accessSSOUnitSystem;

    #region Constructors

    /// <summary>
    /// Any null dependency fails construction with ArgumentNullException naming that parameter,
    /// instead of failing later on first use.
    /// </summary>
    public OrgStructureController(
        IOrgStructureContract orgStructureSystem,
        IDisplayOptionsContract displayOptionsSystem,
        IMainAccessSSO mainAccessSSOSystem,
        IAccessSSOUser accessSSOUserSystem,
        IAccessSSORole accessSSORoleSystem,
        IAccessSSOPost accessSSOPostSystem,
        IAccessSSOUnit accessSSOUnitSystem)
    {
        _orgStructureSystem = orgStructureSystem ?? throw new ArgumentNullException(nameof(orgStructureSystem));
        _displayOptionsSystem = displayOptionsSystem ?? throw new ArgumentNullException(nameof(displayOptionsSystem));

        _mainAccessSSOSystem = mainAccessSSOSystem ?? throw new ArgumentNullException(nameof(mainAccessSSOSystem));
        _accessSSOUserSystem = accessSSOUserSystem ?? throw new ArgumentNullException(nameof(accessSSOUserSystem));
        _accessSSORoleSystem = accessSSORoleSystem ?? throw new ArgumentNullException(nameof(accessSSORoleSystem));
        _accessSSOPostSystem = accessSSOPostSystem ?? throw new ArgumentNullException(nameof(accessSSOPostSystem));
        _accessSSOUnitSystem = accessSSOUnitSystem ?? throw new ArgumentNullException(nameof(accessSSOUnitSystem));
    }

    #endregion
    
    #region UserMethods
    
    /// <summary>
    /// Регистрация нового пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpPost("users/register")]
    public ActionResult<int> RegisterUser(RegisterUserDto item)
    {
        // Only logins for NT authentication go through the validator; any other login skips this
        // check. A validation failure returns 400 with the validator's message.
        if (item.UseNtAuthentification == true)
        {
            var validateStatus = NtUserValidator.ValidateNtUserLogin(item.Login);
            if (validateStatus.IsFailure)
            {
                return BadRequest(validateStatus.Error);
            }
        }

        // Проверка на запрет или ошибки синхронизации
        var result = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // This runs only when the database-level check passed. Either failure returns 403 with
        // that check's message, and the order decides which message the caller sees.
        result = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // The duplicate check compares logins with ordinal string equality, so it is
        // case-sensitive: "Admin" does not conflict with an existing "admin".
        var userDao = GetUserDaoByLogin(item.Login);
        if (userDao != null)
        {
            return Conflict($"Пользователь с {nameof(UserDao.Login)} = {item.Login} уже существует");
        }

        // The two out values from CreateUser are not used, and the return value, cast to int, is
        // sent back as the new user's id. Null is passed in the seventh position, and the NT flag
        // is sent as 1 or 0.
        var userId = (int)_orgStructureSystem.CreateUser(out object resStat, out object resStr, item.Login, item.Password,
            item.FullName, item.UserDirectoryPath, null, item.Email, item.UseNtAuthentification ? 1 : 0);

        return Ok(userId);
    }

    /// <summary>
    /// Увольнение пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("users/{id:int}/dismiss")]
    public IActionResult DismissUser(int id)
    {
        // The existence check comes before the SSO check, so an unknown id gives 404 even when
        // sync would have blocked the change.
        var userDao = GetUserDaoById(id);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {id} не существует");
        }

        var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // DropUser is keyed by login, not id, which is why the user record is loaded first; both
        // out values are discarded.
        _orgStructureSystem.DropUser(out object _, out object _, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Изменение данных пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpPut("users/{id:int}/update-data")]
    public IActionResult UpdateUserData(int id, UpdateUserDataDto item)
    {
        // The validator checks NewLogin, the value about to be stored, not the user's current
        // login.
        if (item.UseNtAuthentification == true)
        {
            var validateStatus = NtUserValidator.ValidateNtUserLogin(item.NewLogin);
            if (validateStatus.IsFailure)
            {
                return BadRequest(validateStatus.Error);
            }
        }
        
        // The profile must exist under exactly this name. It is checked before the user, so a
        // request where both the profile and the user are missing reports the profile.
        var profile = GetUserProfileDaoByName(item.Profile);
        if (profile is null)
        {
            return NotFound($"Профиль с {nameof(UserProfileDao.Name)} = {item.Profile} не существует");
        }
        
        var userDao = GetUserDaoById(id);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {id} не существует");
        }
        
        var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // The conflict excludes the user being edited. If user 5 has login "ivan" and sends
        // NewLogin "ivan", the match has Id 5, so there is no conflict. If user 7 already holds
        // "ivan", the call returns 409.
        var userDaoForLogin = GetUserDaoByLogin(item.NewLogin);
        if (userDaoForLogin is not null && userDaoForLogin.Id != id)
        {
            return Conflict($"Пользователь с {nameof(item.NewLogin)} = {item.NewLogin} уже существует");
        }

        // UpdUser finds the user by its current login from the record. It gets the profile by
        // name, which was confirmed to exist above, and the NT flag as 1 or 0.
        _orgStructureSystem.UpdUser(userDao.Login, item.NewLogin, item.NewPassword, item.FullName,
            item.UserDirectoryPath, null, item.Email, item.UseNtAuthentification ? 1 : 0, item.Phone,
            item.Skype, item.InstantMessagingService, item.WebPage, item.Description, item.Profile);
        
        return Ok();
    }

    /// <summary>
    /// Получить всех пользователей
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(IEnumerable<UserDto>), StatusCodes.Status200OK)]
    [HttpGet("users")]
    public ActionResult<IEnumerable<UserDto>> GetUsers()
    {
        // The list is already materialized, so the lazy Select mapping runs only when the response
        // is serialized. It does not query the contract again.
        var usersDto = GetAllUserDaos().Select(MapUserDaoToDto);
        return Ok(usersDto);
    }

    /// <summary>
    /// Получить пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(UserDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("users/{id:int}")]
    public ActionResult<UserDto> GetUser(int id)
    {
        var userDao = GetUserDaoById(id);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {id} не существует");
        }

        return Ok(MapUserDaoToDto(userDao));
    }   

    /// <summary>
    /// Изменение статуса пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpPut("users/{id:int}/status")]
    public IActionResult SetUserStatus(int id, SetUserStatusDto item)
    {
        // The generic Enum.IsDefined rejects any numeric value that matches no declared
        // UserStatuses member, so an out-of-range number gets a 400 before any lookup.
        if (!Enum.IsDefined(item.NewStatus))
        {
            return BadRequest($"\"{nameof(UserStatuses)}\" = {(int)item.NewStatus} не существует");
        }

        var userDao = GetUserDaoById(id);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {id} не существует");
        }

        var result = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(id);
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // The status is sent to the contract as its underlying integer value.
        _orgStructureSystem.SetUserStatus(id, (int)item.NewStatus);
        return Ok();
    }

    /// <summary>
    /// Converts a user record into the API shape: integer flags become booleans, GUID text is
    /// parsed, and the main post is nested.
    /// </summary>
    private static UserDto MapUserDaoToDto(UserDao dao)
    {
        UserMainPostDto? userMainPostDto = null;
        // MainPost is built only when the record has a main post id; otherwise the DTO's MainPost
        // stays null.
        if (dao.MainPostId is not null)
        {
            userMainPostDto = new UserMainPostDto
            {
                Id = dao.MainPostId.Value,
                FullPathToMainPost = dao.FullPathToMainPost,
            };
        }
        
        // Each integer flag is true only when it equals 1, so 0 or any other value maps to false.
        // A non-null Guid or SSOGuid string is parsed with new Guid(string), which throws
        // FormatException on malformed text.
        var result = new UserDto
        {
            Id = dao.Id,
            Login = dao.Login,
            FullName = dao.FullName,
            Email = dao.Email,
            UserDirectoryPath = dao.UserDirectory,
            Profile = new UserProfileDto
            {
                Id = dao.ProfileId,
                Name = dao.ProfileName,
            },
            UseNtAuthentification = dao.IsOsUser == 1,
            Phone = dao.Phone,
            Skype = dao.Skype,
            InstantMessagingService = dao.InstantMessagingService,
            WebPage = dao.WebPage,
            Description = dao.Description,
            Status = (UserStatuses) dao.Status,
            MainPost = userMainPostDto,
            IsAdmin = dao.IsAdmin == 1,
            UserIsMissing = dao.IsMissingUser == 1,
            UserHasPassword = dao.HasPassword == 1,
            Guid = dao.Guid == null ? null : new Guid(dao.Guid),
            LastLoginDate = dao.LastLoginDate,
            SSOGuid = dao.SSOGuid == null ? null : new Guid(dao.SSOGuid),
        };

        return result;
    }

    /// <summary>
    /// Reads and materializes the full user list on every call; each lookup helper below depends on
    /// it.
    /// </summary>
    private List<UserDao> GetAllUserDaos()
    {
        return _orgStructureSystem.GetUsers().ReadToEnumerable<UserDao>().ToList();
    }

    /// <summary>
    /// Returns null when no user has the id, and callers turn that into 404. If ids repeat, the
    /// first match wins.
    /// </summary>
    protected UserDao GetUserDaoById(int id)
    {
        return GetAllUserDaos().FirstOrDefault(x => x.Id == id);
    }
    
    /// <summary>
    /// Uses the same case-sensitive exact match as the registration conflict check and returns null
    /// when no user has the login.
    /// </summary>
    private UserDao GetUserDaoByLogin(string login)
    {
        return GetAllUserDaos().FirstOrDefault(x => x.Login == login);
    }
    
    /// <summary>
    /// Profiles come from the display-options contract, not the org-structure one, and are matched
    /// by exact name.
    /// </summary>
    private UserProfileDao GetUserProfileDaoByName(string name)
    {
        return _displayOptionsSystem.GetProfiles().ReadToEnumerable<UserProfileDao>().FirstOrDefault(x => x.Name == name);
    }

    #endregion
    
    #region UserRoleMethods

    /// <summary>
    /// Назначить пользователю роль
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpPost("users/{userId:int}/roles/{roleId:int}/assign")]
    public IActionResult AssignRoleToUser(int userId, int roleId)
    {
        // The order of checks is user exists, user not sync-blocked, role exists, role not
        // sync-blocked, role not already assigned. The first failure decides the status code.
        var userDao = GetUserDaoById(userId);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {userId} не существует");
        }
        
        var userResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
        if (userResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, userResult.Error);
        }
        
        var roleDao = GetRoleDaoById(roleId);
        if (roleDao is null)
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {roleId} не существует");
        }
        
        var roleResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
        if (roleResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, roleResult.Error);
        }
        
        // Current assignments are re-read on each request, so assigning the same role twice
        // returns 409 instead of calling the contract again.
        var roleIdList = GetRoleDaosFromUserById(userId).Select(x => x.Id).ToList();
        if (roleIdList.Contains(roleId))
        {
            return Conflict($"Роль с {nameof(RoleDao.Id)} = {roleId} уже назначена пользователю с {nameof(UserDao.Id)} = {userId}");
        }
        
        // Membership is added by role name and user login, both taken from the records found
        // above, not from the route ids.
        _orgStructureSystem.AddUserToGroup(roleDao.Name, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Изъять у пользователя роль
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("users/{userId:int}/roles/{roleId}/cancel")]
    public IActionResult CancelRoleFromUser(int userId, int roleId)
    {
        // The roleId segment in this route has no int constraint, unlike the assign route. A
        // non-numeric segment still matches this route and fails model binding here.
        var userDao = GetUserDaoById(userId);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {userId} не существует");
        }
        
        var userResult = _accessSSOUserSystem.CheckDoNotSyncSSOByUser(userId);
        if (userResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, userResult.Error);
        }

        var roleDao = GetRoleDaoById(roleId);
        if (roleDao is null)
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {roleId} не существует");
        }
        
        var roleResult = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(roleId);
        if (roleResult.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, roleResult.Error);
        }
        
        var roleIdList = GetRoleDaosFromUserById(userId).Select(x => x.Id).ToList();
        // Removing a role the user does not hold is reported as 404, not 409, and the contract is
        // never called.
        if (!roleIdList.Contains(roleId))
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {roleId} не назначена пользователю с {nameof(UserDao.Id)} = {userId}");
        }

        // Membership is removed by role name and user login, like the assign call.
        _orgStructureSystem.DelUserFromGroup(roleDao.Name, userDao.Login);
        return Ok();
    }

    /// <summary>
    /// Получить роли пользователя
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(IEnumerable<RoleFromUserDto>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("users/{id:int}/roles")]
    public ActionResult<IEnumerable<RoleFromUserDto>> GetUserRoles(int id)
    {
        // User existence is checked first, so an unknown user gives 404 rather than an empty list.
        var userDao = GetUserDaoById(id);
        if (userDao is null)
        {
            return NotFound($"Пользователь с {nameof(UserDao.Id)} = {id} не существует");
        }
        
        var rolesDto = GetRoleDaosFromUserById(id).Select(MapRoleDaoFromUserToDto);
        return Ok(rolesDto);
    }

    private List<RoleDaoFromUser> GetRoleDaosFromUserById(int id)
    {
        // Roles come from GetUserGroups with a second argument of 0 and are materialized so
        // Contains checks can run on them.
        return _orgStructureSystem.GetUserGroups(id, 0).ReadToEnumerable<RoleDaoFromUser>().ToList();
    }

    /// <summary>
    /// IsAdmin and IsSystem are copied as they are; only IsDeputyRole is an integer turned into a
    /// boolean, true only for 1.
    /// </summary>
    private static RoleFromUserDto MapRoleDaoFromUserToDto(RoleDaoFromUser dao)
    {
        var result = new RoleFromUserDto
        {
            Id = dao.Id,
            Name = dao.Name,
            IsAdmin = dao.IsAdmin,
            IsSystem = dao.IsSystem,
            IsDeputyRole = dao.IsDeputyRole == 1,
        };

        return result;
    }

    #endregion

    #region RoleMethods

    /// <summary>
    /// Регистрация новой роли
    /// Возвращает Id созданной роли
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpPost("roles/register")]
    public ActionResult<int> RegisterRole(RegisterRoleDto item)
    {
        // Проверка на запрет или ошибки синхронизации
        var result = _mainAccessSSOSystem.CheckDoNotSyncSSOByDatabase();
        // Registering a role uses the same two global sync checks as registering a user, in the
        // same order, both returning 403.
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        result = _mainAccessSSOSystem.CheckDoNotSyncSSOByAppServer();
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // The duplicate check is an exact, case-sensitive match on role name.
        var roleDao = GetRoleDaoByName(item.Name);
        if (roleDao != null)
        {
            return Conflict($"Роль с {nameof(RoleDao.Name)} = {item.Name} уже существует");
        }
        
        // NewGroup returns no id here, so the new role is looked up by name right after creation.
        // This depends on the name being unique, which the conflict check above enforces.
        _orgStructureSystem.NewGroup(item.Name, item.FullName, item.IsAdmin);
        
        roleDao = GetRoleDaoByName(item.Name);
        // The id is read from the role found by name, so it is the id the contract assigned.
        return Ok(roleDao.Id);
    }

    /// <summary>
    /// Упразднение роли
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpDelete("roles/{id:int}/abolition")]
    public IActionResult AbolitionRole(int id)
    {
        // Existence is checked before the SSO block, so an unknown id always gives 404.
        var roleDao = GetRoleDaoById(id);
        if (roleDao is null)
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {id} не существует");
        }
        
        var result = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(id);
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }
        
        // Deletion is keyed by role name, which is why the record is loaded first.
        _orgStructureSystem.DelGroup(roleDao.Name);
        return Ok();
    }

    /// <summary>
    /// Изменение данных роли
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(string), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpPut("roles/{id:int}/update-data")]
    public IActionResult UpdateRoleData(int id, UpdateRoleDataDto item)
    {
        var roleDao = GetRoleDaoById(id);
        if (roleDao is null)
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {id} не существует");
        }
        
        var result = _accessSSORoleSystem.CheckDoNotSyncSSOByRole(id);
        if (result.IsFailure)
        {
            return StatusCode(StatusCodes.Status403Forbidden, result.Error);
        }

        // As with user logins, the conflict ignores the role being edited, so keeping the same
        // name with other changes passes.
        var roleDaoForName = GetRoleDaoByName(item.NewName);
        if (roleDaoForName is not null && roleDaoForName.Id != id)
        {
            return Conflict($"Роль с {nameof(item.NewName)} = {item.NewName} уже существует");
        }

        // UpdateGroup finds the role by its current name, taken from the record, and renames it to
        // NewName.
        _orgStructureSystem.UpdateGroup(roleDao.Name, item.NewName, item.FullName, item.IsAdmin);
        return Ok();
    }

    /// <summary>
    /// Получить все роли
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(IEnumerable<RoleDto>), StatusCodes.Status200OK)]
    [HttpGet("roles")]
    public ActionResult<IEnumerable<RoleDto>> GetRoles()
    {
        var rolesDto = GetAllRoleDaos().Select(MapRoleDaoToDto);
        return Ok(rolesDto);
    }
    
    /// <summary>
    /// Получить роль
    /// </summary>
    [TestCoverage]
    [ProducesResponseType(typeof(RoleDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("roles/{id:int}")]
    public ActionResult<RoleDto> GetRole(int id)
    {
        var roleDao = GetRoleDaoById(id);
        if (roleDao is null)
        {
            return NotFound($"Роль с {nameof(RoleDao.Id)} = {id} не существует");
        }

        // Uses the same mapping as the list endpoint, so single and list responses have the same
        // shape.
        return Ok(MapRoleDaoToDto(roleDao));
    }
    
    /// <summary>
    /// FullName in the API is filled from the record's Description. IsSystem is true only when it
    /// equals 1, while IsAdmin and SSOGuid are copied unchanged.
    /// </summary>
    private static RoleDto MapRoleDaoToDto(RoleDao dao)
    {
        var result = new RoleDto
        {
            Id = dao.Id,
            Name = dao.Name,
            FullName = dao.Description,
            IsAdmin = dao.IsAdmin,
            IsSystem = dao.IsSystem == 1,
            SSOGuid = dao.SSOGuid,
        };

        return result;
    }

    private List<RoleDao> GetAllRoleDaos()
    {
        // Reads and materializes every role on each call; the id and name lookups below filter
        // this list.
        return _orgStructureSystem.GetGroups().ReadToEnumerable<RoleDao>().ToList();
    }

    /// <summary>
    /// Returns null when no role has the id, and callers turn that into 404. If ids repeat, the
    /// first match wins.
    /// </summary>
    protected RoleDao GetRoleDaoById(int id)
    {
        return GetAllRoleDaos().FirstOrDefault(x => x.Id == id);
    }
    
    /// <summary>
    /// Exact, case-sensitive name match that returns null when absent, used both for conflict
    /// checks and for finding a role right after it is created.
    /// </summary>
    private RoleDao GetRoleDaoByName(string name)
    {
        return GetAllRoleDaos().FirstOrDefault(x => x.Name == name);
    }

    #endregion
}
