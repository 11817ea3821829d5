using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer
{
    /// <summary>
    /// Swagger.TransferFileUploadPost
    /// </summary>
    public class UploadTransferFileInputDto
    {
        /// <summary>
        /// Имя базы данных
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// ID версии файла
        /// </summary>
        public int VersionId { get; set; }

        /// <summary>
        /// Applied when the request leaves the state out; the default is a fixed Russian-language
        /// state name.
        /// </summary>
        public string ObjectState { get; set; } = "Загружен";

        /// <summary>
        /// Содержимое файла
        /// </summary>
        public IFormFile FileData { get; set; }
    }
}
