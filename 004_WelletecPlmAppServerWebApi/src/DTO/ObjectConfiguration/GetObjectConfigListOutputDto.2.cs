/*
 * Carries a configuration ID and its name, each filled from the result column named in its Column
 * attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    public class GetObjectConfigListOutputDto
    {
        /// <summary>
        /// ИД конфигурации
        /// </summary>
        [Column("_ID_CONFIG")]
        public int ConfigId { get; set; }

        /// <summary>
        /// Имя конфигурации
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }
    }
}
