/*
 * Maps information about one route item: its type and state, the route it belongs to, whether that
 * route is typical, and the route's process state.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public sealed class GetInfoAboutItemOutputDto
{
    /// <summary>
    /// RouteItemId has no Column attribute, so it is not tied to a result column and its value has
    /// to be supplied apart from the row.
    /// </summary>
    public int RouteItemId { get; set; }

    [Column("_ITEM_TYPE")]
    public StageTypes RouteItemType { get; set; }

    [Column("_ITEM_STATE")]
    public StageStates RouteItemState { get; set; }

    [Column("_ID_ROUTE")]    
    public int RouteId { get; set; }

    /// <summary>
    /// The typical-route flag is kept as the raw int from the column, not as a bool.
    /// </summary>
    [Column("_IS_TYPICAL")]
    public int RouteIsTypical { get; set; }

    [Column("_WF_STATE")]
    public ProcessStates RouteState { get; set; }
}
