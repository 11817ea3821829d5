using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;


/// <summary>
/// Полезная нагрузка DTO-объекта для связывания записи должности и записи заместителя должности
/// </summary>
public sealed class AssignDeputyPostToPostDto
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
    /// Parameterless constructor for deserialization. Both ids are strings that must be non-null
    /// and pass the Guid check, and the two are checked independently of each other.
    /// </summary>
    public AssignDeputyPostToPostDto()
    {

    }
}
