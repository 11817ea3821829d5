using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для обновления дополнительных атрибутов должности
/// </summary>
public sealed class UpdatePostAdditionalDataDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("id")]
    [NotNull]
    [Guid]
    public string SSOGuid { get; set; }

    /// <summary>
    /// Список дополнительных атрибутов записи должности
    /// </summary>
    [JsonPropertyName("attributes")]
    [NotNull]
    public List<EntityAttributeValueDto> Attributes { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization. Attributes is marked NotNull, so an explicit
    /// null list is rejected, while an empty list passes.
    /// </summary>
    public UpdatePostAdditionalDataDto()
    {

    }
}
