using Welletec.Plm.AppServer.SSO.DomainModel.Posts;
using Welletec.Plm.AppServer.SSO.DomainModel.Units;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией об организационной единице
/// </summary>
public sealed class UnitDto
{
    /// <summary>
    /// Id записи организационной единицы
    /// </summary>
    [JsonPropertyName("id")]
    public Guid SSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи организационной единицы
    /// </summary>
    [JsonPropertyName("externalId")]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Название записи организационной единицы
    /// </summary>
    [JsonPropertyName("name")]
    [NotNull]
    [UnitName]
    public string Name { get; set; }

    /// <summary>
    /// Описание записи организационной единицы
    /// </summary>
    [JsonPropertyName("description")]
    public string? Description { get; set; }

    /// <summary>
    /// Id записи родительской организационной единицы
    /// </summary>
    [JsonPropertyName("parentId")]
    public Guid? ParentUnitSSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи родительской организационной единицы
    /// </summary>
    [JsonPropertyName("externalParentId")]
    public string? ExternalParentId { get; set; }

    /// <summary>
    /// Код записи организационной единицы
    /// </summary>
    [JsonPropertyName("code")]
    [MaxLength(255)]
    public string? Code { get; set; }

    /// <summary>
    /// Телефон записи организациооной единицы
    /// </summary>
    [JsonPropertyName("phone")]
    [MaxLength(255)]
    public string? Phone { get; set; }

    /// <summary>
    /// Веб-страница записи организациооной единицы
    /// </summary>
    [JsonPropertyName("webPage")]
    [MaxLength(255)]
    public string? WebPage { get; set; }

    /// <summary>
    /// Список дополнительных атрибутов записи организационной единицы
    /// </summary>
    [JsonPropertyName("attributes")]
    public List<AttributeValueDto> Attributes { get; set; } = [];
}
