namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для DropObjectConfig
    /// </summary>
    public class DropObjectConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }
    }
}
