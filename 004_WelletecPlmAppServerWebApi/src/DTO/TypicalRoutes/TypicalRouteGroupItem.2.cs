/*
 * Maps one item of a route group: its id, item type and use state as enums, its name, an
 * auto-naming flag and a description.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

public class TypicalRouteGroupItem
{
    [Column("_ID_ITEM")]
    public int Id { get; set; }

    /// <summary>
    /// Type and UseState are enums read straight from the item's type and state columns.
    /// </summary>
    [Column("_ITEM_TYPE")]
    public TypicalRouteGroupItemTypes Type { get; set; }

    [Column("_ITEM_STATE")]
    public TypicalRouteUseStates UseState { get; set; }

    [Column("_ITEM_NAME")]
    public string? Name { get; set; }

    [Column("_AUTONAMED")]
    public bool IsAutoNamed { get; set; }

    [Column("_DESCRIPTION")]
    public string? Description { get; set; }
}
