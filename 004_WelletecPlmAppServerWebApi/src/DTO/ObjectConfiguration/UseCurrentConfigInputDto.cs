namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectConfiguration
{
    /// <summary>
    /// Входные параметры для UseCurrentConfig
    /// </summary>
    public class UseCurrentConfigInputDto
    {
        /// <summary>
        /// The single flag passed to UseCurrentConfig.
        /// </summary>
        public bool UseCurrentConfig { get; set; }
    }
}
