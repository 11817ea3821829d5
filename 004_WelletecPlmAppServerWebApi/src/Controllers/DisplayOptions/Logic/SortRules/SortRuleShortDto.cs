/*
 * Flat carrier for a sort rule's id and sort type, with profile, type and link-type ids and names
 * that may each be absent.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

public sealed class SortRuleShortDto
{
    public int Id { get; set; }

    public int? ProfileId { get; set; }

    public string? ProfileName { get; set; }

    public int? TypeId { get; set; }

    public string? TypeName { get; set; }

    public int? LinkTypeId { get; set; }

    public string? LinkTypeName { get; set; }

    public SortTypes SortType { get; set; }
}
