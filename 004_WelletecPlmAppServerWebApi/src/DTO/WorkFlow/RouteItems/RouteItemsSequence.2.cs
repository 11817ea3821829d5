/*
 * Maps one link between route items: the id of the previous item, the id of the following item and
 * the link's sequence type.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public class RouteItemsSequence
{
    [Column("_PREV_ITEM_ID")]
    public int PrevItemId { get; set; }

    [Column("_ITEM_ID")]
    public int ItemId { get; set; }

    [Column("_TYPE")]
    public RouteItemSequenceTypes SequenceType { get; set; }
}
