namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для CurrentConfigToObjectConfig
    /// </summary>
    public class CurrentConfigToObjectConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }
    }
}
