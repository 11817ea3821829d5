using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One step of the path per row; Level gives its depth in the structure.
    /// </summary>
    public class FindPathOutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Способ построения связи parent-child
        /// </summary>
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }

        /// <summary>
        /// Уровень объекта в структуре
        /// </summary>
        [Column("_LEVEL")]
        public int Level { get; set; }
    }
}
