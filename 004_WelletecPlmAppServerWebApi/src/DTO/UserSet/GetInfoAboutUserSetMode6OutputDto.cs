using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Выходные данные для метода UserProperties_GetUserSetInfo с GetMode равными 6
    /// </summary>
    public class GetInfoAboutUserSetMode6OutputDto
    {
        /// <summary>
        /// Образец, по которому строится отчет
        /// </summary>
        [Column("_PATTERN")]
        public string Pattern { get; set; }
    }
}
