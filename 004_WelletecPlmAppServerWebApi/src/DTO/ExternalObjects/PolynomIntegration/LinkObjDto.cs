/*
 * Serializes a link reference as JSON with an absolute code and a name, each left out of the
 * output when it is null.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

public class LinkObjDto
{
    [JsonPropertyName("absoluteCode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? AbsoluteCode { get; set; }

    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; }
}
