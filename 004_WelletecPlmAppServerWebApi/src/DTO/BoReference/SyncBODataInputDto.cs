namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference
{
    /// <summary>
    /// DTO для синхронизации данных БО.
    /// </summary>
    public class SyncBODataInputDto
    {
        /// <summary>
        /// Название типа БО.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Название БО.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Обозначение версии БО.
        /// </summary>
        public string VersionNumber { get; set; }

        /// <summary>
        /// Идентификатор версии БО.
        /// </summary>
        public int IdVersion { get; set; }

        /// <summary>
        /// Параметры для синхронизации.
        /// </summary>
        public int Params { get; set; }
    }
}
