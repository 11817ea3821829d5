using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Выходной DTO GetInfoAboutUserSet(6)
    /// </summary>
    public class GetInfoAboutUserSetMode6OutputDto
    {
        /// <summary>
        /// Тело XML описывающее свойства фильтрации и сортировки набора
        /// </summary>
        [Column("_PATTERN")]
        public string Pattern { get; set; }
    }
}
