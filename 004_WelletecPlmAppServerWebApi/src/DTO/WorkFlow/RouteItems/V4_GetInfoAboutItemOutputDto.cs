/*
 * Holds a route item's type and state together with its process id, typical flag and process
 * state. It uses RouteItemTypes and RouteItemStates where GetInfoAboutItemOutputDto uses
 * StageTypes and StageStates.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public sealed class V4_GetInfoAboutItemOutputDto
	{
		/// <summary>
		/// RouteItemId carries no Column attribute.
		/// </summary>
		public int RouteItemId { get; set; }

		[Column("_ITEM_TYPE")]
		public RouteItemTypes RouteItemType { get; set; }

		[Column("_ITEM_STATE")]
		public RouteItemStates RouteItemState { get; set; }

		[Column("_ID_ROUTE")]
		public int RouteId { get; set; }

		/// <summary>
		/// RouteIsTypical stays an int rather than a bool.
		/// </summary>
		[Column("_IS_TYPICAL")]
		public int RouteIsTypical { get; set; }

		[Column("_WF_STATE")]
		public ProcessStates RouteState { get; set; }

        /// <summary>
        /// JsonIgnore keeps IsActive out of System.Text.Json output, and it has no Column
        /// attribute.
        /// </summary>
        [JsonIgnore]
        public int? IsActive { get; set; }
    }
}
