using Welletec.Plm.AppServer.SSO.DomainModel.Users;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.SSO.DTO.ForcedSync;

/// <summary>
/// DTO-класс с информацией об сотруднике
/// </summary>
public sealed class UserDto
{
    /// <summary>
    /// Id записи сотрудника
    /// </summary>
    [JsonPropertyName("id")]
    public Guid SSOGuid { get; set; }

    /// <summary>
    /// Внешний Id записи сотрудника
    /// </summary>
    [JsonPropertyName("externalId")]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Логин записи сотрудника
    /// </summary>
    [JsonPropertyName("login")]
    [NotNull]
    [UserLogin]
    public string? Login { get; set; }

    /// <summary>
    /// Хэш-пароль записи сотрудника
    /// </summary>
    [JsonPropertyName("password")]
    [Base64String]
    public string? PasswordHash { get; set; }

    /// <summary>
    /// Данные для хэш-пароля записи сотрудника
    /// </summary>
    [JsonPropertyName("passwordData")]
    public PasswordDataDto? PasswordData { get; set; }

    /// <summary>
    /// Имя записи сотрудника
    /// </summary>
    [JsonPropertyName("firstName")]
    public string? FirstName { get; set; }

    /// <summary>
    /// Отчество записи сотрудника
    /// </summary>
    [JsonPropertyName("middleName")]
    public string? MiddleName { get; set; }

    /// <summary>
    /// Фамилия записи сотрудника
    /// </summary>
    [JsonPropertyName("lastName")]
    public string? LastName { get; set; }

    /// <summary>
    /// Описание записи сотрудника
    /// </summary>
    [JsonPropertyName("description")]
    [MaxLength(512)]
    public string? Description { get; set; }

    /// <summary>
    /// Электронная почта записи сотрудника
    /// </summary>
    [JsonPropertyName("email")]
    [MaxLength(255)]
    public string? Email { get; set; }

    /// <summary>
    /// Признак использования доменной авторизации записи сотрудника
    /// </summary>
    [JsonPropertyName("isExternal")]
    public bool UseNtAuthentification { get; set; }

    /// <summary>
    /// Телефон записи сотрудника
    /// </summary>
    [JsonPropertyName("phone")]
    [MaxLength(255)]
    public string? Phone { get; set; }

    /// <summary>
    /// Фотография записи сотрудника
    /// </summary>
    [JsonPropertyName("photo")]
    [Base64String]
    public string? Photo { get; set; }

    /// <summary>
    /// Статус записи сотрудника
    /// </summary>
    [JsonPropertyName("status")]
    [UserStatuses]
    public UserStatuses Status { get; set; }

    /// <summary>
    /// Дополнительные атрибуты записи сотрудника
    /// </summary>
    [JsonPropertyName("attributes")]
    public List<AttributeValueDto> Attributes { get; set; } = [];

    /// <summary>
    /// Роли записи сотрудника
    /// </summary>
    [JsonPropertyName("roles")]
    public List<Guid> RoleSSOGuids { get; set; } = [];

    /// <summary>
    /// Должности записи сотрудника
    /// </summary>
    [JsonPropertyName("posts")]
    public List<Guid> PostSSOGuids { get; set; } = [];
}
