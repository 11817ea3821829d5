namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Входной DTO SetUserSetPattern
    /// </summary>
    public class SetUserSetPatternInputDto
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
        /// Тело XML, описывающее свойства фильтрации и сортировки набора
        /// </summary>
        public string XmlPattern { get; set; }
    }
}
