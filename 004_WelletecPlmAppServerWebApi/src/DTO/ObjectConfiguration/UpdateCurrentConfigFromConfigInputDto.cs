namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpdateCurrentConfigFromConfig
    /// </summary>
    public class UpdateCurrentConfigFromConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }

        /// <summary>
        /// <para>Очистить текущую конфигурацию</para>
        /// </summary>
        public bool ClearCurrentConfig { get; set; }

    }
}
