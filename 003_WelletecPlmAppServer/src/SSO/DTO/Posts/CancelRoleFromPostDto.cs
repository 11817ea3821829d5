using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для удаления связи записи должности и роли
/// </summary>
public sealed class CancelRoleFromPostDto
{
    /// <summary>
    /// Id записи роли
    /// </summary>
    [JsonPropertyName("roleId")]
    [NotNull]
    [Guid]
    public string RoleId { get; set; }

    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("postId")]
    [NotNull]
    [Guid]
    public string PostId { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization. Mirrors AssignRoleToPostDto, and both ids
    /// must be non-null Guid strings.
    /// </summary>
    public CancelRoleFromPostDto()
    {

    }
}
