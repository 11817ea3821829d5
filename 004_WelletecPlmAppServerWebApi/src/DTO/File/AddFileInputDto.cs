using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization;
namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// CFT4.AddFile
    /// </summary>
    public class AddFileInputDto
    {
        /// <summary>
        /// ID документа
        /// </summary>
        public int IdDocument { get; set; }

        /// <summary>
        /// Имя файла (без пути)
        /// </summary>
        public string? FileName { get; set; }
        /// <summary>
        /// Путь файла (без имени файла)
        /// </summary>
        public string? Directory { get; set; }

        /// <summary>
        /// Дата создания файла
        /// </summary>
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Дата последнего изменения файла
        /// </summary>
        public DateTime ModifiedAt { get; set; }

        /// <summary>
        /// Nullable, so a request without a file part still binds. The dates above are DateTime
        /// with no offset, unlike AddFileInputDto_V4.
        /// </summary>
        public IFormFile? FileData { get; set; }
    }
}
