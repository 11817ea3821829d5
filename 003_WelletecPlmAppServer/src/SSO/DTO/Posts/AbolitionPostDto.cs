using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// DTO-объект для упразднения должности
/// </summary>
public sealed class AbolitionPostDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("id")]
    [NotNull]
    [Guid]
    public string Id { get; set; }

    /// <summary>
    /// The deserializer uses this parameterless constructor. Id stays a string, and the Guid
    /// attribute checks its format after reading.
    /// </summary>
    public AbolitionPostDto()
    {

    }
}
