using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;
#pragma warning disable CS8614 // Тип значения, допускающего значение NULL, в котором отсутствуют допустимые аннотации значений NULL.
/// <summary>
/// JSON names differ from property names, e.g. ruleId maps to Id and endVersionId to
/// FinalProductId. QuickParameters starts empty, so an omitted quickAttrs gives an empty list.
/// </summary>
public sealed class ConfRuleDto
{
    /// <summary>
    /// Ид правила подбора
    /// </summary>
    [JsonPropertyName("ruleId")]
    public int Id { get; set; }

    /// <summary>
    /// Ид опорной сборочной единицы подбора
    /// </summary>
    [JsonPropertyName("endVersionId")]
    public int FinalProductId { get; set; }

    /// <summary>
    /// Параметры подбора
    /// </summary>
    [JsonPropertyName("quickAttrs")]
    public List<ConfRuleParameterDto> QuickParameters { get; set; } = new List<ConfRuleParameterDto>();

    /// <summary>
    /// Ид фиксированного контекста (при "частичном" выборе)
    /// </summary>
    [JsonPropertyName("contextId")]
    public int FixedContextId { get; set; }
}
