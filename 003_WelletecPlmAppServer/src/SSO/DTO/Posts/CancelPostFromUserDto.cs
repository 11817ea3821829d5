using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для удаления связи записи должности и сквозного номера сотрудника должности
/// </summary>
public sealed class CancelPostFromUserDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("postId")]
    [NotNull]
    [Guid]
    public string PostId { get; set; }

    /// <summary>
    /// Id записи сотрудника
    /// </summary>
    [JsonPropertyName("userId")]
    [NotNull]
    [Guid]
    public string UserId { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization. Mirrors AssignPostToUserDto, and both ids
    /// must be non-null Guid strings.
    /// </summary>
    public CancelPostFromUserDto()
    {

    }
}
