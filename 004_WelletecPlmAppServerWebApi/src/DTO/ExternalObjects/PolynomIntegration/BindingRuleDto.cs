/*
 * Shapes a binding rule for System.Text.Json. Each part is written under a lowercase key, and any
 * part left null is dropped from the written JSON.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;
public class BindingRuleDto
{
    [JsonPropertyName("concept")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] 
    public ConceptObjDto? Concept { get; set; }

    [JsonPropertyName("group")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] 
    public GroupObjDto? Group { get; set; }

    /// <summary>
    /// Only null is dropped, so an empty Path list is still written as [].
    /// </summary>
    [JsonPropertyName("path")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public List<PathObjDto>? Path { get; set; }

    [JsonPropertyName("property")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public PropertyObjDto? Property { get; set; }  // Один объект
    
    /// <summary>
    /// Affiliation starts with a non-null default, so it is written unless it is set to null, and
    /// it keeps the default when the JSON being read has no affiliation key.
    /// </summary>
    [JsonPropertyName("affiliation")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Affiliation { get; set; } = "Объект";
}
