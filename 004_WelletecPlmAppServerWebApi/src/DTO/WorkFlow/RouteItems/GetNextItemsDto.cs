/*
 * Describes a route item that follows the current one: its id, type, state, link kind, task text
 * and an optional active flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public sealed class GetNextItemsDto
    {
        [Column("_ID_ITEM")]
        public int Id { get; set; }

        [Column("_ITEM_TYPE")]
        public RouteItemTypes Type { get; set; }

        [Column("_ITEM_STATE")]
        public RouteItemStates State { get; set; }

        /// <summary>
        /// SequenceType uses RouteItemSequenceTypes_V2, while PossibleReturnRouteTask and
        /// RouteItemsSequence use RouteItemSequenceTypes.
        /// </summary>
        [Column("_SEQ_TYPE")]
		public RouteItemSequenceTypes_V2 SequenceType { get; set; }

        [Column("_TASK")]
        /// <summary>
        /// Текст задачи
        /// </summary>
        public string TaskText { get; set; }

        /// <summary>
        /// IsActive is nullable here, unlike the bool in PossibleReturnRouteTask.
        /// </summary>
        [Column("_ACTIVE")]
        public bool? IsActive { get; set; }
    }
}
