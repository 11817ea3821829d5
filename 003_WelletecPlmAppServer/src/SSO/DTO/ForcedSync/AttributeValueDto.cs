using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией об значении дополнительного атрибута
/// </summary>
public sealed class AttributeValueDto
{
    /// <summary>
    /// Название дополнительного атрибута
    /// </summary>
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// Значение дополнительного атрибута
    /// </summary>
    [JsonPropertyName("value")]
    public string? Value { get; set; }
}
