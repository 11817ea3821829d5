/*
 * Result of one junk-file deletion as serialized to JSON: object type, relative path, an error
 * text and an error code. Type and RelativePath are init-only, so after construction they change
 * only through the copy constructor or object initializers.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest
{
    public class JunkFileOutputDto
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
        public string RelativePath { get; init; }

        /// <summary>
        /// Defaults to an empty string rather than null, so the "error" field is always written;
        /// ErrorCode defaults to 0.
        /// </summary>
        [JsonPropertyName("error")]
        public string Error { get; set; } = "";
        
        [JsonPropertyName("errorCode")]
        public int ErrorCode { get; set; }

        public JunkFileOutputDto()
        {
        }

        /// <summary>
        /// Copies the type and relative path from the input item and leaves Error empty and
        /// ErrorCode at 0, for the caller to fill in on failure.
        /// </summary>
        public JunkFileOutputDto(JunkFileInputDto file)
        {
            Type = file.Type;
            RelativePath = file.RelativePath;
        }
    }
}
