using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest
{
    /// <summary>
    /// Type is init-only and RelativePath is settable; deserialization fills both.
    /// </summary>
    public class JunkFileInputDto
    {
        /// <summary>
        /// Тип объекта
        /// </summary>
        [JsonPropertyName("type")]
        public ObjectType Type { get; init; }

        /// <summary>
        /// Относительный путь до файла
        /// </summary>
        [JsonPropertyName("relativePath")]
        public string RelativePath { get; set; }
    }
}
