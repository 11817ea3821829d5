/*
 * Extends the version-2 org-structure controller with endpoints for API versions 3.0 to 5.0. They
 * look up users, roles, units and posts by SSO GUID, list the users of a unit or a post, and group
 * posts by role. Each endpoint reads DAO rows through base-class helpers or the private helpers
 * below, filters them in memory with LINQ, and maps them to DTOs with base-class mappers. The unit
 * and post user lists check that the parent id exists first and answer 404 otherwise. The
 * role-posts endpoint checks every role id before reading any of them.
 */
using Welletec.Plm.AppServer.WebApi.AccessSSO;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;
using Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using ConfigServer = Welletec.Plm.AppServer.Contracts.ConfigServer;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.OrgStructure;

/// <summary>
/// Actions without their own MapToApiVersion are served under all three versions, while
/// GetRolesPosts is limited to 5.0 by its attribute.
/// </summary>
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
[Tags("OrgStructure")]
public class ConfigOrgStructureControllerV3(Contracts.ConfigServer.IOrgStructureContract orgStructureSystem,
    Contracts.ConfigServer.IDisplayOptionsContract displayOptionsSystem,
    IMainAccessSSO mainAccessSSOSystem,
    IAccessSSOUser accessSSOUserSystem,
    IAccessSSORole accessSSORoleSystem,
    IAccessSSOPost accessSSOPostSystem,
    IAccessSSOUnit accessSSOUnitSystem)
    : ConfigOrgStructureControllerV2(orgStructureSystem,
    displayOptionsSystem,
    mainAccessSSOSystem,
    accessSSOUserSystem,
    accessSSORoleSystem,
    accessSSOPostSystem,
    accessSSOUnitSystem)
{
    [TestCoverage("3.0")]
    [HttpPost("users/by-sso-guids")]
    public ActionResult<IEnumerable<UserDto>> GetUsersBySSOGuids(GetUsersBySSOGuidsDto item)
    {
        // A null SSOGuids list is treated as empty by the helper, so the response is 200 with an
        // empty array rather than an error. GUIDs that match no user are dropped silently, and the
        // order follows GetAllUserDaos, not the request.
        List<UserDto> result = GetUserDaosBySSOGuids(item.SSOGuids).
            Select(MapUserDaoToDto).ToList();

        return Ok(result);
    }

    [TestCoverage("3.0")]
    [HttpPost("roles/by-sso-guids")]
    public ActionResult<IEnumerable<RoleDto>> GetRolesBySSOGuids(GetRolesBySSOGuidsDto item)
    {
        List<RoleDto> result = GetRoleDaosBySSOGuids(item.SSOGuids).
            Select(MapRoleDaoToDto).ToList();

        return Ok(result);
    }

    [TestCoverage("3.0")]
    [ProducesResponseType<IEnumerable<UserFromUnitDto>>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("units/{id}/users")]
    public ActionResult<IEnumerable<UserFromUnitDto>> GetUnitUsers(int id)
    {
        if (GetUnitDaoById(id) == null)
        {
            return NotFound($"Подразделение с Id = {id} не существует");
        }
        // Users are appended post by post with no deduplication, so a user who holds two posts in
        // this unit appears twice.
        List<int> postIds = GetPostDaosByParentUnitId(id).Select(x => x.Id).ToList();
        List<UserFromUnitDto> result = new();

        foreach (int postId in postIds)
        {
            // Each call rereads the whole department tree and filters it for this one post.
            var postUsers = GetUserDaosFromPostById(postId).Select(MapUserDaoFromUnitToDto);
            result.AddRange(postUsers);
        }

        return Ok(result);
    }

    [TestCoverage("3.0")]
    [HttpPost("units/by-sso-guids")]
    public ActionResult<IEnumerable<UnitDto>> GetUnitsBySSOGuids(GetUnitsBySSOGuidsDto item)
    {
        List<UnitDto> result = GetUnitDaosBySSOGuids(item.SSOGuids).
            Select(MapUnitDaoToDto).ToList();

        return Ok(result);
    }

    [TestCoverage("3.0")]
    [ProducesResponseType<IEnumerable<UserFromPostDto>>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("posts/{id}/users")]
    public ActionResult<IEnumerable<UserFromPostDto>> GetPostUsers(int id)
    {
        if (GetPostDaoById(id) == null)
        {
            return NotFound($"Должность с Id = {id} не существует");
        }
        // The rows are already loaded into a list, but the Select is lazy, so the mapping runs
        // only when the response is serialized.
        var result = GetUserDaosFromPostById(id).Select(MapUserDaoFromPostToDto);

        return Ok(result);
    }

    [TestCoverage("3.0")]
    [HttpPost("posts/by-sso-guids")]
    public ActionResult<IEnumerable<PostDto>> GetPostsBySSOGuids(GetPostsBySSOGuidsDto item)
    {
        List<PostDto> result = GetPostDaosBySSOGuids(item.SSOGuids).
            Select(MapPostDaoToDto).ToList();

        return Ok(result);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<IEnumerable<GetRolesPostsOutputDto>>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("roles/by-ids/posts")]
    public ActionResult<IEnumerable<GetRolesPostsOutputDto>> GetRolesPosts([FromQuery] int[] roleIds)
    {
        // Fails when any requested role id is unknown, and the 404 body then lists those ids.
        var postDaos = GetPostDaosByRoleIds(roleIds);

        if (postDaos.IsFailure)
            return NotFound(postDaos.Error);

        List<GetRolesPostsOutputDto> result = [];

        foreach (var (roleId, posts) in postDaos.Value)
        {

            GetRolesPostsOutputDto getRolesPostsOutputDto = new() 
            {
                RoleId = roleId,
                RolePosts = posts.Select(MapPostFromRoleDaoToDto).ToList()
            };

            result.Add(getRolesPostsOutputDto);
        }

        return Ok(result);
    }

    private List<UserDao> GetUserDaosBySSOGuids(IEnumerable<Guid>? ssoGuids)
    {
        ssoGuids ??= [];

        // Each user's SSOGuid is turned into a Guid with the Guid constructor. A stored value the
        // constructor cannot convert throws and fails the whole request.
        return GetAllUserDaos()
            .Where(u => u.SSOGuid != null && ssoGuids.Contains(new (u.SSOGuid)))
            .ToList();
    }

    private List<RoleDao> GetRoleDaosBySSOGuids(IEnumerable<Guid>? ssoGuids)
    {
        ssoGuids ??= [];

        // Roles without an SSO GUID can never match, whatever GUIDs are requested.
        return GetAllRoleDaos()
            .Where(r => r.SSOGuid.HasValue && ssoGuids.Contains(r.SSOGuid.Value))
            .ToList();
    }

    private List<UnitOrPostDao> GetUnitDaosBySSOGuids(IEnumerable<Guid>? ssoGuids)
    {
        ssoGuids ??= [];
        return GetAllUnitDaos()
            .Where(u => u.SSOGuid.HasValue && ssoGuids.Contains(u.SSOGuid.Value))
            .ToList();
    }

    private List<UserDaoFromPost> GetUserDaosFromPostById(int postId)
    {
        // The tree is read in full and filtered in memory. Only rows with Type 0 whose PostId
        // equals the requested id are kept.
        return _orgStructureSystem.GetDepartmentTree(4)
            .ReadToEnumerable<UserDaoFromPost>()
            .Where(x => (x.Type == 0) && x.PostId == postId)
            .ToList();
    }

    private List<UnitOrPostDao> GetPostDaosBySSOGuids(IEnumerable<Guid>? ssoGuids)
    {
        ssoGuids ??= [];
        return GetAllPostDaos()
            .Where(p => p.SSOGuid.HasValue && ssoGuids.Contains(p.SSOGuid.Value))
            .ToList();
    }

    private Result<Dictionary<int, List<GetGroupUsersDao>>> GetPostDaosByRoleIds(IEnumerable<int>? roleIds)
    {
        // An empty or missing roleIds query gives success with an empty dictionary, which the
        // endpoint returns as 200 with an empty array.
        roleIds ??= [];

        List<int> notExistingRoleIds = [];

        // Every id is checked before any posts are read, so one response reports all unknown ids.
        // Duplicates are not removed here: roleIds=7&roleIds=7 with no role 7 yields "7, 7" in the
        // message.
        foreach (var roleId in roleIds)
        {
            if (GetRoleDaoById(roleId) == null)
                notExistingRoleIds.Add(roleId);
        }

        if (notExistingRoleIds.Count > 0)
            return Result.Failure<Dictionary<int, List<GetGroupUsersDao>>>($"Роли с идентификаторами \"{string.Join(", ", notExistingRoleIds)}\" не существуют");

        Dictionary<int, List<GetGroupUsersDao>> result = [];

        // Distinct is required because Dictionary.Add throws ArgumentException on a repeated key.
        foreach (int roleId in roleIds.Distinct())
        {
            // Only group-user rows with Type 1 are kept as the role's posts.
            var daos = _orgStructureSystem.GetGroupUsers(roleId)
                .ReadToEnumerable<GetGroupUsersDao>()
                .Where(x => x.Type == 1)
                .ToList();

            // Repeated role ids are read once, so a query such as roleIds=2&roleIds=2 gives a
            // single entry for that role.
            result.Add(roleId, daos);
        }

        return Result.Success(result);
    }
}
