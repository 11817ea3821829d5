using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

/// <summary>
/// One step of a binding rule's path: a concept reached through a link.
/// </summary>
public class PathObjDto
{
    [JsonPropertyName("concept")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public ConceptObjDto? Concept { get; set; }

    [JsonPropertyName("link")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public LinkObjDto? Link { get; set; }
}
