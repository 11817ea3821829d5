using Welletec.Plm.AppServer.SSO.DomainModel.Posts;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.Posts;

/// <summary>
/// ПОлезная нагрузка DTO-объекта для обновления информации о должности
/// </summary>
public sealed class UpdatePostDataDto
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
    /// Parameterless constructor for deserialization. It has the same fields and rules as
    /// RegisterPostDto: absent booleans become false, and Description and Code are limited to 255
    /// characters.
    /// </summary>
    public UpdatePostDataDto()
    {
    }
}
