namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO DelTypeViewParams.
    /// </summary>
    public class DelTypeViewParamsInputDto
    {
        /// <summary>
        /// Имя типа объекта.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        public string ParamsName { get; set; }
    }
}
