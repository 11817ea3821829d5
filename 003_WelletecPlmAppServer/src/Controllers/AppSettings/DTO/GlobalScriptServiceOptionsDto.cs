/*
 * Script service endpoint as scheme, host and integer port, plus a timeout.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class GlobalScriptServiceOptionsDto
{
    [JsonPropertyName("Scheme")]
    public string Scheme { get; set; }

    [JsonPropertyName("Host")]
    public string Host { get; set; }

    [JsonPropertyName("Port")]
    public int Port { get; set; }

    /// <summary>
    /// Stays 30 only when the key is absent; an explicit 0 is kept.
    /// </summary>
    [JsonPropertyName("RequestTimeoutSeconds")]
    public int RequestTimeoutSeconds { get; set; } = 30;
}
