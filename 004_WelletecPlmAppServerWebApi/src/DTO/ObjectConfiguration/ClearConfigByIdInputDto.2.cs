namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для ClearConfigById
    /// </summary>
    public class ClearConfigByIdInputDto
    {
        /// <summary>
        /// ИД конфигурации
        /// </summary>
        public int ConfigId { get; set; }
    }
}
