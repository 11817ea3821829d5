namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для SetCurrentConfig в ObjectConfigurationController
    ///</summary>
    public class SetCurrentConfigInputDto
    {
        /// <summary>
        /// Идентификаторы вариантов изменений (в разделителем ';'). Например, "11;12"
        /// </summary>
        public string Variants { get; set; }
    }
}
