/*
 * Host and port, both strings: a JSON number port such as 8080 fails deserialization, which shows
 * up as 409 on read.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class CustomNativeHostOptionsDto
{
    [JsonPropertyName("NativeHostServiceHost")]
    public string Host { get; set; }

    [JsonPropertyName("NativeHostServicePort")]
    public string Port { get; set; }
}
