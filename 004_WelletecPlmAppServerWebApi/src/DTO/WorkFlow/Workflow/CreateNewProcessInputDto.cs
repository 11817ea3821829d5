namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода запуска процесса согласования.
    /// </summary>
    public class CreateNewProcessInputDto
    {
        /// <summary>
        /// Имя БД ЛС.
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        /// Имя создаваемого маршрута. Оно формируется на основе имени выбранного базового маршрута и дополняющего его уточнения.
        /// </summary>
        public string RouteName { get; set; }
    }
}
