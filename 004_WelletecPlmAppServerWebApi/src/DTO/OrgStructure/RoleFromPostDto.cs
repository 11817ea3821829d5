/*
 * Carries a role attached to a post, with admin, system and deputy-role flags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Роль должности.
/// </summary>
public sealed class RoleFromPostDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsSystem { get; set; }

    public bool IsDeputyRole { get; set; }
}
