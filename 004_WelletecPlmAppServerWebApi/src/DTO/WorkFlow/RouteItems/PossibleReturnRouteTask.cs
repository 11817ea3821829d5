/*
 * Describes one route item that a task may return to: its id, stage type and state, link kind,
 * task text and active flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public class PossibleReturnRouteTask
	{
		[Column("_ID_ITEM")]
		public int Id { get; set; }
		[Column("_ITEM_TYPE")]
		public StageTypes Type { get; set; }
		[Column("_ITEM_STATE")]
		public StageStates State { get; set; }
		/// <summary>
		/// SeqType uses RouteItemSequenceTypes, not the _V2 enum used by GetNextItemsDto.
		/// </summary>
		[Column("_SEQ_TYPE")]
		public RouteItemSequenceTypes SeqType { get; set; }
		[Column("_TASK")]
		public string Task { get; set; }
		/// <summary>
		/// IsActive here is a non-nullable bool.
		/// </summary>
		[Column("_ACTIVE")]
		public bool IsActive { get; set; }
	}
}
