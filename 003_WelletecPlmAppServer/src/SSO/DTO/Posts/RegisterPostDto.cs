using Welletec.Plm.AppServer.SSO.DomainModel.Posts;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// Полезная нагрузка DTO-объекта для регистрации информации о должности
/// </summary>
public sealed class RegisterPostDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("id")]
    [NotNull]
    [Guid]
    public string SSOGuid { get; set; }

    /// <summary>
    /// Название записи должности
    /// </summary>
    [JsonPropertyName("name")]
    [NotNull]
    [PostName]
    public string Name { get; set; }

    /// <summary>
    /// Id записи организационной единицы, в которой создается должность
    /// </summary>
    [JsonPropertyName("orgUnitId")]
    [NotNull]
    [Guid]
    public string UnitSSOGuid { get; set; }

    /// <summary>
    /// Признак является ли должность руководящей
    /// </summary>
    [JsonPropertyName("isManagerial")]
    public bool IsManager { get; set; }

    /// <summary>
    /// Признак может ли должность иметь заместителей
    /// </summary>
    [JsonPropertyName("canHaveDeputies")]
    public bool CanHaveDeputies { get; set; }

    /// <summary>
    /// Описание занимаемой должности
    /// </summary>
    [JsonPropertyName("description")]
    [MaxLength(255)]
    public string Description { get; set; }

    /// <summary>
    /// Код записи должности
    /// </summary>
    [JsonPropertyName("code")]
    [MaxLength(255)]
    public string Code { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization. Only SSOGuid, Name and UnitSSOGuid are marked
    /// NotNull. A missing isManagerial or canHaveDeputies reads as false, and Description and Code
    /// may be absent but are capped at 255 characters.
    /// </summary>
    public RegisterPostDto() 
    { 

    }
}
