namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet 
{
    /// <summary>
    /// Входной DTO UpUserSet
    /// </summary>
    public class UpUserSetInputDto
    {
        /// <summary>
        /// Имя набора
        /// </summary>
        public string UserSetName { get; set; }

        /// <summary>
        /// Имя подключения к БД
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// Новое имя набора
        /// </summary>
        public string NewUserSetName { get; set; }

        /// <summary>
        /// Имя группы, в которой находится набор
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Тип операции с объектом (1 – удаление объекта из группы, 2 – включение объекта в группу)
        /// </summary>
        public int GroupOperation { get; set; }

        /// <summary>
        /// Признак удаления объекта
        /// </summary>
        public bool Delete { get; set; }

    }
}
