namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода запуска процесса согласования, с указанием маршрута создания.
    /// </summary>
    public class CreateNewProcessByInputDto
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

        /// <summary>
        /// Идентификатор базового маршрута, выбранного для создания нового маршрута.
        /// </summary>
        public int BaseRouteId { get; set; }
    }
}
