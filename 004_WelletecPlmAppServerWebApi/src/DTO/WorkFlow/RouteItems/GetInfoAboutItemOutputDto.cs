using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    /// <summary>
    /// RouteIsTypical is an int, not a bool, so it reaches JSON as a number.
    /// </summary>
    public sealed class GetInfoAboutItemOutputDto
	{
		/// <summary>
		/// Unlike the other properties, this has no Column attribute, so it is not tied to a result
		/// column name.
		/// </summary>
		public int RouteItemId { get; set; }

		/// <summary>
		/// Тип задачи процесса
		/// </summary>
		[Column("_ITEM_TYPE")]
		public StageTypes RouteItemType { get; set; }

		/// <summary>
		/// Состояние задачи
		/// </summary>
		[Column("_ITEM_STATE")]
		public StageStates RouteItemState { get; set; }

		/// <summary>
		/// Уникальный идентификатор процесса
		/// </summary>
		[Column("_ID_ROUTE")]
		public int RouteId { get; set; }

		/// <summary>
		/// Типовой ли процесс
		/// </summary>
		[Column("_IS_TYPICAL")]
		public int RouteIsTypical { get; set; }

		/// <summary>
		/// Состояние процесса
		/// </summary>
		[Column("_WF_STATE")]
		public ProcessStates RouteState { get; set; }
	}
}
