/*
 * Carries, as System.Text.Json, the mapping of one type to an external system. It holds the type's
 * identity and flags, the server, its per-rule bindings (TypeBindingDto) and the attribute
 * associations that do not depend on any rule. Name and Server are left out of the output when
 * null, while IsIntegrated and AssociationType are written even as null.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Сопоставление типа с внешней системой: сервер, правила типа и независимые атрибуты.
/// Для неинтегрированного типа заполнены только идентификация и независимые атрибуты.
/// </summary>
public class TypeAssociationDto
{
    [JsonPropertyName("id")]
    public int Id { get; set; } = 0;

    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; } = null;

    /// <summary>
    /// Nullable, so the value can be absent as well as true or false; unlike Name, it is written
    /// out as null rather than dropped.
    /// </summary>
    [JsonPropertyName("isIntegrated")]
    public bool? IsIntegrated { get; set; } = null;

    [JsonPropertyName("hasIndependentAttributes")]
    public bool HasIndependentAttributes { get; set; } = false;

    [JsonPropertyName("allowNonBoObjects")]
    public bool AllowNonBoObjects { get; set; } = false;

    [JsonPropertyName("associationType")]
    public AssociationTypeWithPolynomEnum? AssociationType { get; set; } = null;

    [JsonPropertyName("server")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Server { get; set; } = null;

    /// <summary>
    /// Each binding carries its own dependent attributes and links; the lists start empty, so a
    /// type with none is written as [].
    /// </summary>
    [JsonPropertyName("typeBindings")]
    public List<TypeBindingDto> TypeBindings { get; set; } = new();

    [JsonPropertyName("independentAttrAssociations")]
    public List<IndependentAttrAssociationDto> IndependentAttrAssociations { get; set; } = new();

    [JsonPropertyName("independentLinkAttrAssociations")]
    public List<IndependentLinkAttrAssociationDto> IndependentLinkAttrAssociations { get; set; } = new();
}
