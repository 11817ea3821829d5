namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO DelViewParams.
    /// </summary>
    public class DelViewParamsInputDto
    {
        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        public string Name { get; set; }
    }
}
