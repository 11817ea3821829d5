/*
 * Describes a route item that precedes the current one. It has the same properties, types and
 * column names as GetNextItemsDto.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public sealed class GetPrevItemsDto
    {
        [Column("_ID_ITEM")]
        public int Id { get; set; }

        [Column("_ITEM_TYPE")]
        public RouteItemTypes Type { get; set; }

        [Column("_ITEM_STATE")]
        public RouteItemStates State { get; set; }

        /// <summary>
        /// Uses the _V2 sequence enum, the same as GetNextItemsDto.
        /// </summary>
        [Column("_SEQ_TYPE")]
		public RouteItemSequenceTypes_V2 SequenceType { get; set; }

        [Column("_TASK")]
        /// <summary>
        /// Текст задачи
        /// </summary>
        public string TaskText { get; set; }

        /// <summary>
        /// A null _ACTIVE value stays null instead of becoming false.
        /// </summary>
        [Column("_ACTIVE")]
        public bool? IsActive { get; set; }
    }
}
