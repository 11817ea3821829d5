/*
 * Describes one node of a process tree: its id, optional parent container, name and element type.
 * It also holds optional assignee data as a post, user group, sign role, user or assign-to-owner
 * flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetProcessTreeOutputDto
{
    public int Id { get; set; }

    /// <summary>
    /// Nullable, so a node may have no parent container.
    /// </summary>
    public int? ParentContainerId { get; set; }

    public string Name { get; set; }

    public RouteElementTypes Type { get; set; }

    public int? PostId { get; set; }

    public string? PostName { get; set; }

    public int? UserGroupId { get; set; }
    
    public string? UserGroupName { get; set; }
    
    public int? SignRoleId { get; set; }
    
    public string? SignRoleName { get; set; }
    
    public int? UserId { get; set; }

    public string? UserLogin { get; set; }

    public string? UserFullName { get; set; }

    public bool? AssignToOwner { get; set; }
}
