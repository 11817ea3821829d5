namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для ObjectConfigToCurrentConfig
    /// </summary>
    public class ObjectConfigToCurrentConfigInputDto
    {
        /// <summary>
        /// Id of the object configuration that ObjectConfigToCurrentConfig works on.
        /// </summary>
        public int ConfigId { get; set; }
    }
}
