using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Модель дто для сопоставления объектом текущей таблице
/// </summary>
public class QuantityAttrAssociationDto
{
    /// <summary>
    /// Наименование количественной величины
    /// </summary>
    [JsonPropertyName("name")] 
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Name { get; set; } = null;
    
    /// <summary>
    /// Порядковый номер, для сортирвоки количественных величин
    /// </summary>
    [JsonPropertyName("order")] 
    public int Order { get; set; } = 0;
    
    /// <summary>
    /// Left out of the JSON when null, like Name. Order is always present and defaults to 0.
    /// </summary>
    [JsonPropertyName("bindingRule")] 
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; } = null;
}
