/*
 * TLS switch, certificate path and its password; TlsEnabled reads as false when the key is absent.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class HttpsOptionsDto
{
    [JsonPropertyName("TlsEnabled")]
    public bool TlsEnabled { get; set; }

    [JsonPropertyName("TlsCertsPath")]
    public string TlsCertsPath { get; set; }

    [JsonPropertyName("Password")]
    public string Password { get; set; }
}
