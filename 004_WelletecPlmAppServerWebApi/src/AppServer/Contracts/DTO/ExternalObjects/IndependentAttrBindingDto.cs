using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects.PolynomIntegration;

namespace AppServer.Contracts.DTO.ExternalObjects;

/// <summary>
/// Модель дто для сопоставления объектом текущей таблице
/// </summary>
public class IndependentAttrBindingDto
{
    /// <summary>
    /// Порядковый номер привязки, для сортирвоки объектов
    /// </summary>
    [JsonPropertyName("order")] public int Order { get; set; } = 0;

    /// <summary>
    /// Группа объектов
    /// </summary>
    [JsonPropertyName("groupName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? GroupName { get; set; }

    /// <summary>
    /// Вид документа связаный с объектом, в рамках текущей привязки
    /// </summary>
    [JsonPropertyName("conceptName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ConceptName { get; set; }

    /// <summary>
    /// Rule linking the object to a document attribute. It is left out of the JSON when null, while
    /// BindingRuleId below is always written and stays 0 when the client does not send it.
    /// </summary>
    [JsonPropertyName("bindingRule")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BindingRuleDto? BindingRule { get; set; }

    /// <summary>
    /// Идентификатор привязки к атрибуту документа BindingRuleId
    /// </summary>
    [JsonPropertyName("bindingRuleId")]
    public int BindingRuleId { get; set; } = 0;
}
