/*
 * Upload form for a transfer file, giving the target database, the version id, the file body as an
 * ASP.NET Core IFormFile and an object state.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer
{
    public class UploadTransferFileInputDto
    {
        public string Database { get; set; }
        public int VersionId { get; set; }
        public IFormFile FileData { get; set; }
        /// <summary>
        /// When the client sends no state, the property keeps this fixed default name.
        /// </summary>
        public string ObjectState { get; set; } = "Загружен";
    }
}
