/*
 * CORS origin list; an absent AllowedOrigins key leaves an empty array, not null.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class CorsSettingsDto
{
    [JsonPropertyName("AllowedOrigins")]
    public string[] AllowedOrigins { get; set; } = [];
}
