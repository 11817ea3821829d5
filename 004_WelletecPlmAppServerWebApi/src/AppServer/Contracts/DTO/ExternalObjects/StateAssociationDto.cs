/*
 * JSON form of a state mapping: an id, a binding rule, and a string-to-string states map.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Сопоставление состояний: правило и соответствие состояний внешней системы состояниям типа.
/// </summary>
public class StateAssociationDto
{
    [JsonPropertyName("id")]
    public int Id { get; set; } = 0;

    [JsonPropertyName("bindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; } = null;

    /// <summary>
    /// Null by default rather than empty, so an unset map is left out of the JSON instead of being
    /// written as {}.
    /// </summary>
    [JsonPropertyName("statesMap")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Dictionary<string, string>? StatesMap { get; set; } = null;
}
