/*
 * JSON form of an independent attribute association: its name, an edit flag, and its binding
 * rules.
 */
using System.Text.Json.Serialization;

namespace AppServer.Contracts.DTO.ExternalObjects;

public class IndependentAttrAssociationDto
{
    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; } = null;

    [JsonPropertyName("allowEdit")]
    public bool AllowEdit { get; set; } = false;

    /// <summary>
    /// Starts as an empty list, so it is written as [] rather than omitted.
    /// </summary>
    [JsonPropertyName("bindingRules")]
    public List<IndependentAttrBindingDto> BindingRules { get; set; } = new();
}
