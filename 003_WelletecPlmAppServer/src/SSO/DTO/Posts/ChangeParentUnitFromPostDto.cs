using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для изменения состояния должности
/// </summary>
public sealed class ChangeParentUnitFromPostDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("id")]
    public Guid CurrentPostSSOGuid { get; set; }

    /// <summary>
    /// Новое значение Id записи должности
    /// </summary>
    [JsonPropertyName("newId")]
    public Guid NewPostSSOGuid { get; set; }

    /// <summary>
    /// Новое значение названия записи должности
    /// </summary>
    [JsonPropertyName("newName")]
    public string NewPostName { get; set; }

    /// <summary>
    /// Id записи организационной единицы, в которой создается должность
    /// </summary>
    [JsonPropertyName("newUnitId")]
    public Guid ParentUnitSSOGuid { get; set; }
}
