namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO RenameViewParams.
    /// </summary>
    public class RenameViewParamsInputDto
    {
        /// <summary>
        /// Текущее имя переименовываемых параметров представлений.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Новое имя параметров представлений.
        /// </summary>
        public string NewName { get; set; }
    }
}
