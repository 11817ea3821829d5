using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для DelVariantFromConfig
    /// </summary>
    public class DelVariantFromConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }

        /// <summary>
        /// <para>ID объекта</para>
        /// </summary>
        public int ItemId { get; set; }

        /// <summary>
        /// <para>Атрибуты объекта</para>
        /// </summary>
        public ObjectConfigurationPassToParameterTypes InParams { get; set; }
    }
}
