/*
 * Serializes a property reference as JSON: its name, absolute code and nested ConceptObjDto are
 * each omitted when null, while the non-nullable ObjectType carries no ignore condition.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

public class PropertyObjDto
{
    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; }

    [JsonPropertyName("absoluteCode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? AbsoluteCode { get; set; }

    [JsonPropertyName("concept")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public ConceptObjDto? Concept { get; set; }

    [JsonPropertyName("objectType")]
    public int ObjectType { get; set; }
}
