/*
 * JSON form of a link mapping: the link's id and name, its child type, a quantity flag, a binding
 * rule, and quantity attribute associations. The name, child type and rule are omitted while null.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Сопоставление связи типа с внешней системой и атрибуты количества связи.
/// </summary>
public class LinkAssociationDto
{
    [JsonPropertyName("linkId")]
    public int LinkId { get; set; } = 0;

    [JsonPropertyName("linkName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? LinkName { get; set; } = null;

    [JsonPropertyName("childType")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ChildType { get; set; } = null;

    [JsonPropertyName("isQuantity")]
    public bool IsQuantity { get; set; } = false;

    [JsonPropertyName("bindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; } = null;

    /// <summary>
    /// Starts empty rather than null, so it is always written, as [] when nothing has been added.
    /// </summary>
    [JsonPropertyName("quantityAttrAssociations")]
    public List<QuantityAttrAssociationDto> QuantityAttrAssociations { get; set; } = new();
}
