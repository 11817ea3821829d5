using Welletec.Plm.AppServer.SSO.DomainModel.Roles;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Roles;

/// <summary>
/// Полезная нагрузка DTO-объекта для изменения информации о роли
/// </summary>
public sealed class UpdateRoleDataDto
{
    /// <summary>
    /// Id записи роли в SSO
    /// </summary>
    [JsonPropertyName("id")]
    [NotNull]
    [Guid]
    public string SSOGuid { get; set; }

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
    /// System.Text.Json needs this public parameterless constructor to build the object before it
    /// sets the properties. The id stays a string, so its format is checked by the Guid attribute
    /// rather than by the deserializer.
    /// </summary>
    public UpdateRoleDataDto()
    {

    }
}
