/*
 * Carries one role with its names, admin and system flags, and an optional SSOGuid that is null
 * when not set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Роль.
/// </summary>
public sealed class RoleDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string FullName { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsSystem { get; set; }

    public Guid? SSOGuid { get; set; }
}
