using Welletec.Plm.AppServer.WebApi.ValidationAttributes;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    /// <summary>
    /// Differs from AddFileInputDto by the DocumentId name and by DateTimeOffset dates, which keep
    /// the client's offset; JsonProperty names apply to Newtonsoft.Json only.
    /// </summary>
    public class AddFileInputDto_V4
    {
        /// <summary>
        /// ID документа
        /// </summary>
        public int DocumentId { get; set; }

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
        [Iso8601DateTime]
        [JsonProperty("createdAt")]
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// Дата последнего изменения файла
        /// </summary>
        [Iso8601DateTime]
        [JsonProperty("modifiedAt")]
        public DateTimeOffset ModifiedAt { get; set; }

        /// <summary>
        /// Nullable; a request without a file still binds.
        /// </summary>
        public IFormFile? FileData { get; set; }
    }
}
