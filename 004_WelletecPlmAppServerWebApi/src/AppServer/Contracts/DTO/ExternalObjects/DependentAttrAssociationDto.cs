/*
 * JSON form of a dependent attribute association: its name, an edit flag, and a binding rule given
 * in full or by id. A null name or rule is left out when writing.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

public class DependentAttrAssociationDto
{
    [JsonPropertyName("name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; } = null;

    [JsonPropertyName("allowEdit")]
    public bool AllowEdit { get; set; } = false;

    [JsonPropertyName("bindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; } = null;

    /// <summary>
    /// Defaults to 0 and is always written, even when BindingRule is omitted.
    /// </summary>
    [JsonPropertyName("bindingRuleId")]
    public int BindingRuleId { get; set; } = 0;
}
