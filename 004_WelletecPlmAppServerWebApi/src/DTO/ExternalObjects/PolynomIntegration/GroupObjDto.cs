/*
 * Serializes a group as JSON with a name and a location, each omitted from the output when null.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

public class GroupObjDto
{
    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; }

    [JsonPropertyName("location")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Location { get; set; }
}
