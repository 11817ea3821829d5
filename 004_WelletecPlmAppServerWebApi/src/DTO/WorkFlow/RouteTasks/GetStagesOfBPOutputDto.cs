using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные стадий БП
    /// </summary>
    public sealed class GetStagesOfBPOutputDto
    {
        /// <summary>
        /// Идентификатор объекта БП (операции)
        /// </summary>
        [Column("_ID_ITEM")]
        public int Id { get; set; }

        /// <summary>
        /// Состояние стадии
        /// </summary>
        [Column("_STATE")]
        public RouteItemStates State { get; set; }

        /// <summary>
        /// Тип стадии
        /// </summary>
        [Column("_ITEM_TYPE")]
        public StageTypes Type { get; set; }
    }
}
