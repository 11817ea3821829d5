using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Input for saving the XML report template of a named user set in the current database.
    /// </summary>
    public class SetUserSetPatternInputDto
    {
        /// <summary>
        /// Имя группы
        /// </summary>
        public string UserSetName { get; set; }

        /// <summary>
        /// Имя текущей БД
        /// </summary>
        public string DbName { get; set; }

        /// <summary>
        /// XML-шаблон отчета
        /// </summary>
        public string XmlPattern { get; set; }
    }
}
