namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Входной DTO SetTypeViewParamsAccess.
    /// </summary>
    public class SetTypeViewParamsAccessInputDto
    {
        /// <summary>
        /// Имя типа объекта.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Имя параметров представления.
        /// </summary>
        public string ParamsName { get; set; }

        /// <summary>
        /// Имя группы.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Параметры представления доступны для использования.
        /// </summary>
        public bool IsAccessible { get; set; }
    }
}
