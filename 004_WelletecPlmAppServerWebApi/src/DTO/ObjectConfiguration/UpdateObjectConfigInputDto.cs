namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UpdateObjectConfig
    /// </summary>
    public class UpdateObjectConfigInputDto
    {
        /// <summary>
        /// <para>Идентификатор конфигурации объекта</para>
        /// </summary>
        public int ConfigId { get; set; }

        /// <summary>
        /// <para>Cписок ID вариантов, заданный через ;</para>
        /// </summary>
        public string Variants { get; set; }

        /// <summary>
        /// <para>Полное обновление ( данные по параметру отсутствуют)</para>
        /// </summary>
        public bool IsFullUpdate { get; set; }
    }
}
