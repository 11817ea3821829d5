namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входные данные для метода SetViewParamsBody для установки тела пакета (конфигурации)
    /// </summary>
    public class SetViewParamsBodyInputDto 
    {
        /// <summary>
        /// Имя пакета (конфигурации)
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Новое тело пакета (конфигурации)
        /// </summary>
        public string? NewBody { get; set; }
    }
}
