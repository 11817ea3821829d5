/*
 * Carries the same columns as TypicalRouteGroupItem plus NestedGroups, a list of its own type, so
 * items can nest to any depth.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;
/// <summary>
/// Объект дерева групп/процессов для вкладки "Типовые процессы"
/// </summary>
public sealed class TypicalRouteGroupItemWithNestedGroups
{
    [Column("_ID_ITEM")]
    public int Id { get; set; }
    
    [Column("_ITEM_TYPE")]
    public TypicalRouteGroupItemTypes Type { get; set; }
    
    [Column("_ITEM_STATE")]
    public TypicalRouteUseStates UseState { get; set; }
    
    [Column("_ITEM_NAME")]
    public string Name { get; set; }
    
    [Column("_AUTONAMED")]
    public bool IsAutoNamed { get; set; }
    
    [Column("_DESCRIPTION")]
    public string Description { get; set; }
    
    /// <summary>
    /// Has no Column attribute and no initializer, so this stays null until code fills it.
    /// </summary>
    public List<TypicalRouteGroupItemWithNestedGroups> NestedGroups { get; set; }
}
