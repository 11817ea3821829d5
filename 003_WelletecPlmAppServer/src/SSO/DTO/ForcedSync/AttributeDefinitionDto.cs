using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией о дополнительном атрибуте
/// </summary>
public sealed class AttributeDefinitionDto
{
    /// <summary>
    /// Название дополнительного атрибута
    /// Атрибут является обязательным
    /// </summary>
    [NotEmpty]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    /// <summary>
    /// Описание дополнительного атрибута
    /// </summary>
    [JsonPropertyName("description")]
    public string? Description { get; set; }

    /// <summary>
    /// Назначение дополнительного атрибута (сущности, к которым можно добавить дополнительный атрибут)
    /// Битовая маска типа SSOAttributeApplicabilities
    ///   0 - SSOAttributeApplicabilities.Undefined
    ///   1 - SSOAttributeApplicabilities.Unit
    ///   2 - SSOAttributeApplicabilities.Post
    ///   4 - SSOAttributeApplicabilities.Role
    ///   8 - SSOAttributeApplicabilities.User
    /// </summary>
    [JsonPropertyName("applicability")]
    public int Applicability { get; set; }
}
