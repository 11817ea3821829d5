namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода добавления результата стадий "Условный переход" и "Маршрутизация условием".
    /// </summary>
    public class AddRouteItemsRetSeqInputDto
    {
        /// <summary>
        /// Идентификатор первой стадии, выдающей выход один из результатов: "Да", "Положительное решение", "Задание выполнено".
        /// </summary>
        public int FirstStageId { get; set; }

        /// <summary>
        /// Идентификатор второй стадии, выдающей выход один из результатов: "Нет", "Отрицательное решение", "Задание не выполнено".
        /// </summary>
        public int SecondStageId { get; set; }
    }
}
