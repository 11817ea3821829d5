using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией о хэшированном пароле
/// </summary>
public sealed class PasswordDataDto
{
    /// <summary>
    /// Алгоритм хэшировния
    /// </summary>
    [JsonPropertyName("algorithm")]
    public string? Algorithm { get; set; }

    /// <summary>
    /// Cол
    /// </summary>
    [JsonPropertyName("salt")]
    public string? Salt { get; set; }

    /// <summary>
    /// Количество итераций
    /// </summary>
    [JsonPropertyName("iterations")]
    public int Iterations { get; set; }

    /// <summary>
    /// Дополнительная информация
    /// </summary>
    [JsonPropertyName("customData")]
    public string? CustomData { get; set; }
}
