using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода добавления связей между стадий активного маршрута с типом отличным от "Условный переход".
    /// </summary>
    public class AddRouteItemsSeqInputDto
    {
        /// <summary>
        /// This is the only nullable stage id here; SecondStageId is always a value.
        /// </summary>
        public int? FirstStageId { get; set; }


        public int SecondStageId { get; set; }

        /// <summary>
        /// Вид связи.
        /// </summary>
        public RouteItemSequenceTypes Type { get; set; }
    }
}
