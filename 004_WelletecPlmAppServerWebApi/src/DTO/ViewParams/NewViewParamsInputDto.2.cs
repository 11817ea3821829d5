namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO NewViewParams.
    /// </summary>
    public class NewViewParamsInputDto
    {
        /// <summary>
        /// Имя создаваемых параметров представлений.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Содержимое для сохранения.
        /// </summary>
        public dynamic Body { get; set; }
    }
}
