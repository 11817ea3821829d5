/*
 * Groups a role id with its posts; RolePosts is null until assigned.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Должности роли.
/// </summary>
public sealed class GetRolesPostsOutputDto
{
    public int RoleId { get; set; }

    public List<PostFromRoleDto> RolePosts { get; set; }
}
