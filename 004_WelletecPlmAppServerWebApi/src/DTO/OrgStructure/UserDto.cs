using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий пользователя
/// </summary>
public sealed class UserDto
{
    /// <summary>
    /// Идентификатор пользователя
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Login пользователя
    /// </summary>
    public string Login { get; set; }

    /// <summary>
    /// Полное имя пользователя
    /// </summary>
    public string? FullName { get; set; }

    /// <summary>
    /// Адрес электронной почты
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// Путь к домашнему каталогу пользователя 
    /// </summary>
    public string? UserDirectoryPath { get; set; }

    /// <summary>
    /// ревизия пароля пользователя
    /// </summary>
    public UserProfileDto Profile { get; set; }

    /// <summary>
    /// Вход с использованием пароля Windows
    /// </summary>
    public bool UseNtAuthentification { get; set; }

    /// <summary>
    /// Номер телефона и факса
    /// </summary>
    public string? Phone { get; set; }

    /// <summary>
    /// Адрес в Skype
    /// </summary>
    public string? Skype { get; set; }

    /// <summary>
    /// Номер аккаунта в службе мгновенных сообщений ICQ или в других аналогичных
    /// </summary>
    public string? InstantMessagingService { get; set; }

    /// <summary>
    /// URL-адрес домашней страницы
    /// </summary>
    public string? WebPage { get; set; }

    /// <summary>
    /// Дополнительная информация о пользователе
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Статус
    /// </summary>
    public UserStatuses Status { get; set; }

    /// <summary>
    /// Основная должность пользователя
    /// </summary>
    public UserMainPostDto MainPost { get; set; }

    /// <summary>
    /// Является ли пользователь администратором
    /// </summary>
    public bool IsAdmin { get; set; }

    /// <summary>
    /// является ли пользователь отсутствующим
    /// </summary>
    public bool UserIsMissing { get; set; }

    /// <summary>
    /// имеет ли пользователь пароль
    /// </summary>
    public bool UserHasPassword { get; set; }

    /// <summary>
    /// Уникальный 128-битный идентификатор записи в глобальном каталоге
    /// </summary>
    public Guid? Guid { get; set; }

    /// <summary>
    /// Дата последнего входа пользователя
    /// </summary>
    public DateTime LastLoginDate { get; set; }

    /// <summary>
    /// Идентификатор пользователя Active Directory
    /// </summary>
    public Guid? SSOGuid { get; set; }
}
