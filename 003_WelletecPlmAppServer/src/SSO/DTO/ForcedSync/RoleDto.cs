using Welletec.Plm.AppServer.SSO.DomainModel.Roles;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией о роли
/// </summary>
public sealed class RoleDto
{
    /// <summary>
    /// Id записи роли
    /// </summary>
    [JsonPropertyName("id")]
    public Guid SSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи роли
    /// </summary>
    [JsonPropertyName("externalId")]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Название записи роли
    /// </summary>
    [JsonPropertyName("name")]
    [NotNull]
    [RoleName]
    public string Name { get; set; }

    /// <summary>
    /// Описание записи роли
    /// </summary>
    [JsonPropertyName("description")]
    [MaxLength(255)]
    public string? Description { get; set; }

    /// <summary>
    /// Дополнительный атрибут записи роли
    /// </summary>
    [JsonPropertyName("attributes")]
    public List<AttributeValueDto> Attributes { get; set; } = [];
}
