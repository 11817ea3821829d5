/*
 * Serves version 2 organisation-structure queries over HTTP GET by forwarding each request to the
 * org-structure contract and reading its result as a sequence of the action's output DTO. The user
 * and role lookups pass their ids straight through, and the two leader checks return only the
 * first row. The address book tree can be reached in two ways: one action that switches on an
 * output-mode enum, or eight per-mode routes. The switch simply calls those per-mode actions, and
 * each of them passes its own fixed mode number to the same contract method.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Enums;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using WebApiDto = Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure;
using static Welletec.Plm.AppServer.WebApi.Extensions.TableResultExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions;

/// <summary>
/// Routes under api/v{version}/OrgStructure for API version 2 only, and adds these actions to the
/// ones the base controller already exposes.
/// </summary>
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion(Constants.VersionV2)]
public sealed class OrgStructureController : ServiceContracts.WorkFlow.OrgStructureController
{
    /// <summary>
    /// Passes the contract to the base constructor; each action below reaches it through the
    /// inherited _orgStructureSystem.
    /// </summary>
    public OrgStructureController(IOrgStructureContract orgStructureSystem) : base(orgStructureSystem)
    {
    }

    [HttpGet]
    [Route("get-user-list")]
    public ActionResult<IEnumerable<WebApiDto.WorkFlow_GetUserListOutputDto>> GetUserList()
    {
        // Takes no input and returns the contract's whole user list as read.
        var item = _orgStructureSystem.GetUserList().ReadToEnumerable<WebApiDto.WorkFlow_GetUserListOutputDto>();
        return Ok(item);
    }

    /// <summary>
    /// Both ids are bound as object; numeric query values are read as integers before they reach
    /// the contract.
    /// </summary>
    [HttpGet]
    [Route("get-role-sign-by-user")]
    public ActionResult<IEnumerable<WebApiDto.GetRoleSignByUserOutputDto>> GetRoleSignByUser(
        [FromQuery] object roleId, [FromQuery] object userId)
    {
        // Reads the raw query string rather than the bound value, so roleId=7 is replaced by the
        // boxed int 7, while a value that does not parse as an int, such as roleId=A1, keeps the
        // object the binder produced.
        if (int.TryParse(Request.Query[nameof(roleId)].ToString(), out var roleIdValue)) roleId = roleIdValue;
        // Applies the same rule to userId; the two ids are converted independently, so one may
        // reach the contract as an int and the other not.
        if (int.TryParse(Request.Query[nameof(userId)].ToString(), out var userIdValue)) userId = userIdValue;
        var item = _orgStructureSystem.GetRoleSignByUser(roleId, userId).ReadToEnumerable<WebApiDto.GetRoleSignByUserOutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-role-list-for-user")]
    public ActionResult<IEnumerable<WebApiDto.GetRoleListForUserOutputDto>> GetRoleListForUser(int userId)
    {
        var item = _orgStructureSystem.GetRoleListForUser(userId).ReadToEnumerable<WebApiDto.GetRoleListForUserOutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-user-list-for-role")]
    public ActionResult<IEnumerable<WebApiDto.GetUserListForRoleOutputDto>> GetUserListForRole(int roleId)
    {
        var item = _orgStructureSystem.GetUserListForRole(roleId).ReadToEnumerable<WebApiDto.GetUserListForRoleOutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("is-leader-of-unit")]
    public ActionResult<WebApiDto.IsLeaderOfUnitOutputDto> IsLeaderOfUnit(int actorId, int departmentId)
    {
        // First() keeps only the first row of the contract's result and throws
        // InvalidOperationException if the result is empty, so the contract must return at least
        // one row.
        var item = _orgStructureSystem.IsLeaderOfUnit(actorId, departmentId).ReadToEnumerable<WebApiDto.IsLeaderOfUnitOutputDto>().First();
        return Ok(item);
    }

    [HttpGet]
    [Route("is-leader-of-user")]
    public ActionResult<WebApiDto.IsLeaderOfUserOutputDto> IsLeaderOfUser(int chiefId, int actorId)
    {
        // The argument order differs from IsLeaderOfUnit, with chiefId first and then actorId; as
        // there, only the first row is returned, and an empty result makes First() throw.
        var item = _orgStructureSystem.IsLeaderOfUser(chiefId, actorId).ReadToEnumerable<WebApiDto.IsLeaderOfUserOutputDto>().First();
        return Ok(item);
    }

    // !!! Заменяет сразу 8 методов GetAddressBookTreeMode* !!!

    [HttpGet]
    [Route("get-address-book-tree")]
    public IActionResult GetAddressBookTree(
        int parent, int signRoleId,
        GetAddressBookTreeOutputModes mode)
    {
        // Dispatches to the per-mode actions, so the response shape depends on mode; for example,
        // Units_and_posts calls GetAddressBookTreeMode4 and returns Mode4 DTOs. Any value not
        // matched by the eight arms yields 422 Unprocessable Entity with a message naming the enum
        // and the value.
        return mode switch
        {
            GetAddressBookTreeOutputModes.Units_and_posts_and_users_include_posts_which_not_assigned_to_any_user
                => GetAddressBookTreeMode1(parent, signRoleId),
            GetAddressBookTreeOutputModes.Users_which_assigned_specified_post
                => GetAddressBookTreeMode2(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts_include_posts_which_not_assigned_to_any_user
                => GetAddressBookTreeMode3(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts
                => GetAddressBookTreeMode4(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts_and_users_which_current_user_assigned_to_post
                => GetAddressBookTreeMode5(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts_which_current_user_assigned_to_post
                => GetAddressBookTreeMode6(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts_and_users_which_current_user_assigned_to_post_with_ordering
                => GetAddressBookTreeMode105(parent, signRoleId),
            GetAddressBookTreeOutputModes.Units_and_posts_which_current_user_assigned_to_post_with_ordering
                => GetAddressBookTreeMode106(parent, signRoleId),
            _ => UnprocessableEntity($"Режим вывода {nameof(GetAddressBookTreeOutputModes)} = {mode} не существует"),
        };
    }

    /// <summary>
    /// The action returns IActionResult, so ProducesResponseType is what documents the 200 payload
    /// type; the literal 1 passed to the contract must stay in step with this route and with the
    /// enum arm that calls this method.
    /// </summary>
    [HttpGet]
    [Route("get-address-book-tree-mode-1")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode1OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode1(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 1, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode1OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-2")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode2OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode2(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 2, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode2OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-3")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode3OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode3(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 3, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode3OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-4")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode4OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode4(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 4, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode4OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-5")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode5OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode5(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 5, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode5OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-6")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode6OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode6(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 6, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode6OutputDto>();
        return Ok(item);
    }

    /// <summary>
    /// The mode numbers jump from 6 to 105 and 106, and they are passed to the contract exactly as
    /// written.
    /// </summary>
    [HttpGet]
    [Route("get-address-book-tree-mode-105")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode105OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode105(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 105, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode105OutputDto>();
        return Ok(item);
    }

    [HttpGet]
    [Route("get-address-book-tree-mode-106")]
    [ProducesResponseType(typeof(IEnumerable<WebApiDto.GetAddressBookTreeMode106OutputDto>), 200)]
    public IActionResult GetAddressBookTreeMode106(int parent, int signRoleId)
    {
        var item = _orgStructureSystem.GetAddressBookTree(parent, 106, signRoleId).ReadToEnumerable<WebApiDto.GetAddressBookTreeMode106OutputDto>();
        return Ok(item);
    }
}
