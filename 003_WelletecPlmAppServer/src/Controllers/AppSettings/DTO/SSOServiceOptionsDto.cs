/*
 * Single URL string under the key SSO_SERVICE_URL; no URI validation happens on read.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class SSOServiceOptionsDto 
{
    [JsonPropertyName("SSO_SERVICE_URL")]
    public string SSOServiceUrl { get; set; }
}
