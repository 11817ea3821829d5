namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входные данные для метода ViewParams_New для создания пакета глобальной конфигурации, 
    /// конфигурации объекта (представления), конфигурации формы свойств, конфигурации транзакции, 
    /// конфигурации маски учета рабочего времени, параметрической копии
    /// </summary>
    public class NewViewParamsInputDto
    {
        /// <summary>
        /// Имя пакета (конфигурации)
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Тело пакета (конфигурации). Опреелено с типом object 
        /// для возможности работы с сущностями разного типа
        /// </summary>
        public object? Body { get; set; }
    }


    /// <summary>
    /// Typed form of NewViewParamsInputDto. The body is bound as groups, items and options instead
    /// of an untyped object, and it has no Name.
    /// </summary>
    public class NewViewParamsInputDto_V4
    {
        public ViewParamsBodyInputDto? Body { get; set; }
    }
}
