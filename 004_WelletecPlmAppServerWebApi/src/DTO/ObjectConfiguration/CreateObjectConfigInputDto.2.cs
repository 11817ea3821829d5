namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для CreateObjectConfig в ObjectConfigurationController
    /// </summary>
    public class CreateObjectConfigInputDto
    {
        /// <summary>
        /// <para>ID версии объекта конфигурации</para>
        /// </summary>
        public int VersionId { get; set; }
        
        /// <summary>
        /// <para>Наименование конфигурации объекта</para>
        /// </summary>
        public string ConfigName { get; set; }

        /// <summary>
        /// <para>Cписок ID вариантов, заданный через ;</para>
        /// </summary>
        public string VariantsIds { get; set; }
    }
}
