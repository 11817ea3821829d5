using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

/// <summary>
/// Wire names come from JsonPropertyName: isState, attrTypeId, attrValue, anyValue. Value has no
/// default, so it is null when attrValue is omitted.
/// </summary>
public sealed class ConfRuleParameterDto
{
    /// <summary>
    /// Является ли параметр состоянием? Если false, то параметр является атрибутом.
    /// </summary>
    [JsonPropertyName("isState")]
    public bool IsState { get; set; }

    /// <summary>
    /// Ид параметра состояния / атрибута в базе данных
    /// </summary>
    [JsonPropertyName("attrTypeId")]
    public int AttributeId { get; set; }

    /// <summary>
    /// Значение атрибута
    /// </summary>
    [JsonPropertyName("attrValue")]
    public string Value { get; set; }

    /// <summary>
    /// Такой параметр или "Любой"
    /// </summary>
    [JsonPropertyName("anyValue")]
    public bool IsAny { get; set; }
}
