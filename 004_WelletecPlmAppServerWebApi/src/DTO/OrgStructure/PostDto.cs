/*
 * Carries one post with its unit, code, manager and deputy flags, full path and an optional
 * SSOGuid that is null when not set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Должность.
/// </summary>
public sealed class PostDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public int UnitId { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }

    public bool IsManager { get; set; }

    public string FullPathToPost { get; set; }

    public bool CanHaveDeputies { get; set; }

    public Guid? SSOGuid { get; set; }
}
