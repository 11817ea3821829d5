using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для удаления связи записи должности и заместителей должности
/// </summary>
public sealed class CancelDeputyPostFromPostDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("postId")]
    [NotNull]
    [Guid]
    public string PostId { get; set; }

    /// <summary>
    /// Id записи заместителя должности
    /// </summary>
    [JsonPropertyName("deputyPostId")]
    [NotNull]
    [Guid]
    public string DeputyPostId { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization. Mirrors AssignDeputyPostToPostDto, and both
    /// ids must be non-null Guid strings.
    /// </summary>
    public CancelDeputyPostFromPostDto()
    {

    }
}
