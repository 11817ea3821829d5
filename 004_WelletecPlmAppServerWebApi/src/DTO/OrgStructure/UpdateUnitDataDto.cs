/*
 * Holds new values for a unit: NewName is not marked nullable, while NewParentUnitId and the
 * contact and description fields may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Изменение подразделения.
/// </summary>
public sealed class UpdateUnitDataDto
{
    public string NewName { get; set; }

    public int? NewParentUnitId { get; set; }

    public string? Phone { get; set; }

    public string? WebPage { get; set; }

    public string? Code { get; set; }

    public string? Description { get; set; }
}
