namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входные данные для метода RenameViewParams для переименования пакета (конфигурации)
    /// </summary>
    public class RenameViewParamsInputDto
    {
        /// <summary>
        /// Имя пакета (конфигурации) для переименования
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Новое имя пакета (конфигурации)
        /// </summary>
        public string? NewName { get; set; }
    }
}
