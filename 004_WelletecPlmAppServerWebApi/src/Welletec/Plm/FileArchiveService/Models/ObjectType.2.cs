using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models
{
    /// <summary>
    /// Объект хранения
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ObjectType
    {
        /// <summary>
        /// Файл
        /// </summary>
        File,
        /// <summary>
        /// Вид
        /// </summary>
        View
    }
}
