using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Модель вывода данных
    /// </summary>
    public class GetLinksOutputDto
    {
        /// <summary>
        /// Ид связи
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        /// <summary>
        /// Тип связи
        /// </summary>
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }

        /// <summary>
        /// Вид связи
        /// </summary>
        [Column("_LINKKIND")]
        public int LinkKind { get; set; }

        /// <summary>
        /// Источник связи
        /// </summary>
        [Column("_FLAG")]
        public int Flag { get; set; }
    }
}
