/*
 * File (0) or view (1); JSON carries the member name rather than the number.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ObjectType
    {
        File = 0,
        View = 1
    }
}
