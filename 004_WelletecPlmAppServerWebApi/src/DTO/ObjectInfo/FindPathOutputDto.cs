using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// DTO выходных данных метода для нахождения пути объектов.
    /// </summary>
    public class FindPathOutputDto
    {
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Тип связи между объектами.
        /// </summary>
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }

        /// <summary>
        /// Уровень.
        /// </summary>
        [Column("_LEVEL")]
        public int Level { get; set; }
    }
}
