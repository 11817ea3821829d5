/*
 * Holds one link between route items. PrevItemId names the earlier item, ItemId the later one, and
 * SequenceType gives the kind of link.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public class RouteItemsSequence
	{
		[Column("_PREV_ITEM_ID")]
		public int PrevItemId { get; set; }
		[Column("_ITEM_ID")]
		public int ItemId { get; set; }
		[Column("_TYPE")]
		public RouteItemSequenceTypes SequenceType { get; set; }
	}
}
