namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Входной DTO SetUserProperties.
    /// </summary>
    public class SetUserPropertiesInputDto
    {
        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Статус пользователя. 0 - активный, 1 - блокированный.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Номер телефона и/или факса пользователя.
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Адрес пользователя в службе Skype.
        /// </summary>
        public string Skype { get; set; }

        /// <summary>
        /// Номер аккаунта пользователя в службе мгновенных сообщений ICQ или в других аналогичных.
        /// </summary>
        public string ImNumber { get; set; }

        /// <summary>
        /// URL-адрес домашней страницы пользователя.
        /// </summary>
        public string WebPage { get; set; }

        /// <summary>
        /// Дополнительная информация о пользователе.
        /// </summary>
        public string Notes { get; set; }
    }
}
