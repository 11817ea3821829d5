namespace Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer
{
    /// <summary>
    /// Swagger.FileTransferPost
    /// </summary>
    public class FileTransferInputDto
    {
        /// <summary>
        /// ID версии с файлом-образцом
        /// </summary>
        public int SourceVersionId { get; set; }

        /// <summary>
        /// Plain int like SourceVersionId, so an omitted value binds as 0. The receiving server's
        /// address, database, session id, login and password all travel in this same body.
        /// </summary>
        public int DestinationVersionId { get; set; }

        /// <summary>
        /// Адрес сервера приема
        /// </summary>
        public string DestinationAddress { get; set; }

        /// <summary>
        /// База данных сервера приема
        /// </summary>
        public string DestinationDatabase { get; set; }

        /// <summary>
        /// Идентификатор авторизованного пользователя на сервере приема
        /// </summary>
        public string DestinationWebLoodsmanSessionId { get; set; }

        /// <summary>
        /// Логин пользователя на сервере приема
        /// </summary>
        public string DestinationLogin { get; set; }

        /// <summary>
        /// Пароль пользователя на сервере приема
        /// </summary>
        public string DestinationPassword { get; set; }

        /// <summary>
        /// Название статуса с которым будет принят файл на сервере приема
        /// </summary>
        public string SourceObjectState { get; set; }

        /// <summary>
        /// Название статуса файла на сервере назначении
        /// </summary>
        public string DestinationObjectState { get; set; }
    }
}
