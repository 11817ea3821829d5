namespace Welletec.Plm.AppServer.Controllers.Service.Dto
{
    /// <summary>
    /// Response body of the cod-service endpoint. Url carries the configured address unchanged.
    /// </summary>
    public class CodServiceDto
    {
        /// <summary>
        /// Адрес СОД
        /// </summary>
        public string Url { get; set; }
    }
}
