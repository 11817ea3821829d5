namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входные данные для метода ViewParams_SetTypeViewParamsAccess для установки доступа на 
    /// конкретную группу параметров, определенную пользователем в конфигурации (представлении).
    /// </summary>
    public class SetTypeViewParamsAccessInputDto
    {
        /// <summary>
        /// Имя типового пакета конфигураций (представлений)
        /// </summary>
        public string? TypeName { get; set; }

        /// <summary>
        /// Имя пакета конфигураций (представлений)
        /// </summary>
        public string? ParamsName { get; set; }

        /// <summary>
        /// Имя группы параметров
        /// </summary>
        public string? GroupName { get; set; }

        /// <summary>
        /// Доступ к редактированию. true - доступ есть, false - доступа нет, 
        /// несмотря на то, что параметр доступний (как по умолчанию, так и в параметре конфигурации IsHidden)
        /// </summary>
        public bool IsAccessible { get; set; }
    }
}
