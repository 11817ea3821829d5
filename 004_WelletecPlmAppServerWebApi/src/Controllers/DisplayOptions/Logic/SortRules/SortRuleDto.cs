/*
 * Carries a sort rule with its three lists converted to item DTOs, as SortRule.ConvertToDto builds
 * it; the short form leaves the lists out.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

/// <summary>
/// Рабочее правило сортировки со списками сортировок
/// </summary>
public sealed class SortRuleDto
{
    public int Id { get; set; }
    public int? ProfileId { get; set; }
    public string? ProfileName { get; set; }
    public int? TypeId { get; set; }
    public string? TypeName { get; set; }
    public int? LinkTypeId { get; set; }
    public string? LinkTypeName { get; set; }
    /// <summary>
    /// Flags of the supported sort kinds; more than one may be set.
    /// </summary>
    public SortTypes SortType { get; set; }
    public List<TypeSortItemDto> TypeSorts { get; set; }
    public List<TableAttributeItemDto> TableAttributes { get; set; }
    public List<TreeAttributeItemDto> TreeAttributes { get; set; }
}
