/*
 * Holds the data for registering a unit; Name is the only member not marked nullable, and
 * ParentUnitId may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Регистрация подразделения.
/// </summary>
public sealed class RegisterUnitDto
{
    public string Name { get; set; }

    public int? ParentUnitId { get; set; }

    public string? Phone { get; set; }

    public string? WebPage { get; set; }

    public string? Code { get; set; }

    public string? Description { get; set; }
}
