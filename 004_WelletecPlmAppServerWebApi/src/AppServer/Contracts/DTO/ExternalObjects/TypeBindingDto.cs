/*
 * Describes one rule that binds a type to a concept of the external system, and sits in
 * TypeAssociationDto.TypeBindings. Its optional parts are dropped from the JSON when null: the
 * concept, the group, the binding and key-attribute rules, and the state association. Its three
 * association lists start empty, so they are written as [].
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Правило сопоставления типа с понятием внешней системы и то, что к нему привязано.
/// </summary>
public class TypeBindingDto
{
    [JsonPropertyName("id")]
    public int Id { get; set; } = 0;

    [JsonPropertyName("order")]
    public int Order { get; set; } = 0;

    [JsonPropertyName("conceptName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ConceptName { get; set; } = null;

    [JsonPropertyName("groupName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? GroupName { get; set; } = null;

    /// <summary>
    /// The same BindingRuleDto type serves two rules: this one for the binding itself,
    /// KeyAttrBindingRule for the key attribute; either may be absent.
    /// </summary>
    [JsonPropertyName("bindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; } = null;

    [JsonPropertyName("keyAttrBindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? KeyAttrBindingRule { get; set; } = null;

    [JsonPropertyName("stateAssociation")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public StateAssociationDto? StateAssociation { get; set; } = null;

    /// <summary>
    /// Attributes and links tied to this rule, as opposed to the type-wide independent ones held by
    /// TypeAssociationDto.
    /// </summary>
    [JsonPropertyName("dependentAttrAssociations")]
    public List<DependentAttrAssociationDto> DependentAttrAssociations { get; set; } = new();

    [JsonPropertyName("dependentLinkAttrAssociations")]
    public List<DependentLinkAttrAssociationDto> DependentLinkAttrAssociations { get; set; } = new();

    [JsonPropertyName("linkAssociations")]
    public List<LinkAssociationDto> LinkAssociations { get; set; } = new();
}
