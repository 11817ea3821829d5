/*
 * Carries a role attached to a user; its members match RoleFromPostDto one for one.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Роль пользователя.
/// </summary>
public sealed class RoleFromUserDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsSystem { get; set; }

    public bool IsDeputyRole { get; set; }
}
