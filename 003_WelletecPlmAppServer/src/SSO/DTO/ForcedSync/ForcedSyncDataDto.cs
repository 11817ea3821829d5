using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// Полезная нагрузка DTO-объекта для принудительной синхронизации
/// </summary>
public sealed class ForcedSyncDataDto
{
    /// <summary>
    /// Список записей дополнительных атрибутов
    /// </summary>
    [JsonPropertyName("attributes")]
    public List<AttributeDefinitionDto> Attributes { get; set; } = [];

    /// <summary>
    /// Список записей ролей
    /// </summary>
    [JsonPropertyName("roles")]
    public List<RoleDto> Roles { get; set; } = [];

    /// <summary>
    /// Список записей сотрудников
    /// </summary>
    [JsonPropertyName("users")]
    public List<UserDto> Users { get; set; } = [];

    /// <summary>
    /// Список записей организационных единиц
    /// </summary>
    [JsonPropertyName("units")]
    public List<UnitDto> Units { get; set; } = [];

    /// <summary>
    /// Список записей должностей
    /// </summary>
    [JsonPropertyName("posts")]
    public List<PostDto> Posts { get; set; } = [];
}
