/*
 * Read-side model of the settings file. Each property binds one top-level JSON section by its
 * JsonPropertyName, so the C# name and the file key can differ, for example HttpsSettings and
 * "HttpsOptions".
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

/// <summary>
/// A section missing from the file leaves its property null, and top-level keys with no property
/// here are skipped on read. The keys match SetAppSettingsDto one for one, so a read result has the
/// shape a PUT writes back.
/// </summary>
public sealed class AppSettingsDto
{
    [JsonPropertyName("HttpsOptions")]
    public HttpsOptionsDto HttpsSettings { get; set; }

    [JsonPropertyName("SSOServiceOptions")]
    public SSOServiceOptionsDto SSOServiceSettings { get; set; }

    [JsonPropertyName("MessageQueueSettings")]
    public MessageQueueSettingsDto MessageQueueSettings { get; set; }

    [JsonPropertyName("CustomNativeHostOptions")]
    public CustomNativeHostOptionsDto CustomNativeHostSettings { get; set; }

    [JsonPropertyName("CustomPolynomServerOptions")]
    public CustomPolynomServerOptionsDto CustomPolynomServerSettings { get; set; }

    [JsonPropertyName("FileServiceAddresses")]
    public FileServiceAddressesDto FileServiceAddressesSettings { get; set; }

    [JsonPropertyName("ServerOptions")]
    public ServerOptionsDto ServerSettings { get; set; }

    [JsonPropertyName("GlobalScriptService")]
    public GlobalScriptServiceOptionsDto GlobalScriptServiceSettings { get; set; }

    [JsonPropertyName("ServerDescriptionOptions")]
    public ServerDescriptionOptionsDto ServerDescriptionSettings { get; set; }

    [JsonPropertyName("KestrelLimits")]
    public KestrelLimitsOptionsDto KestrelLimitsSettings { get; set; }

    [JsonPropertyName("ServerReports")]
    public ServerReportsOptionsDto ServerReportsSettings { get; set; }

    [JsonPropertyName("Cors")]
    public CorsSettingsDto CorsSettings { get; set; }
}
