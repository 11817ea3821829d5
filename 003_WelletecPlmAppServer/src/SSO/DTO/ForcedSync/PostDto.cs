using Welletec.Plm.AppServer.SSO.DomainModel.Posts;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией о должности
/// </summary>
public sealed class PostDto
{
    /// <summary>
    /// Id записи должности
    /// </summary>
    [JsonPropertyName("id")]
    public Guid SSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи должности
    /// </summary>
    [JsonPropertyName("externalId")]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Название записи должности
    /// </summary>
    [JsonPropertyName("name")]
    [NotNull]
    [PostName]
    public string Name { get; set; }

    /// <summary>
    /// Описание записи должности
    /// </summary>
    [JsonPropertyName("description")]
    [MaxLength(255)]
    public string? Description { get; set; }

    /// <summary>
    /// Id записи организационной единицы, в которой создается должность
    /// </summary>
    [JsonPropertyName("orgUnitId")]
    public Guid UnitSSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи организационной единицы, в которой создается должность
    /// </summary>
    [JsonPropertyName("externalOrgUnitId")]
    public string? ExternalUnitId { get; set; }

    /// <summary>
    /// Код записи должности
    /// </summary>
    [JsonPropertyName("code")]
    [MaxLength(255)]
    public string? Code { get; set; }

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
    /// Дополнительный атрибут записи должности
    /// </summary>
    [JsonPropertyName("attributes")]
    public List<AttributeValueDto> Attributes { get; set; } = [];

    /// <summary>
    /// Id роли записи должности
    /// </summary>
    [JsonPropertyName("roles")]
    public List<Guid> RoleSSOGuids { get; set; } = [];

    /// <summary>
    /// Id заместителя записи должности
    /// </summary>
    [JsonPropertyName("deputies")]
    public List<Guid> DeputyPostSSOGuids { get; set; } = [];
}
