using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference
{
    /// <summary>
    /// DTO для получения списка версий БО.
    /// </summary>
    public class GetBOVersionsOutputDto
    {
        /// <summary>
        /// Версия БО
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// Название БО
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Обозначение версии БО
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// LockId
        /// </summary>
        [Column("_LOCKID")]
        public int LockId { get; set; }
    }
}
