namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для RenameObjectConfig в ObjectConfigurationController
    ///</summary>
    public class RenameObjectConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }

        /// <summary>
        /// <para>Новое наименование в конфигурации объекта</para>
        /// </summary>
        public string NewConfigName { get; set; }
    }
}
