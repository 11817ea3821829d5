namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для обновления пользователя
/// </summary>
public sealed class UpdateUserDataDto
{
    /// <summary>
    /// Новый логин
    /// </summary>
    public string NewLogin { get; set; }

    /// <summary>
    /// Новый пароль
    /// </summary>
    public string NewPassword { get; set; }

    /// <summary>
    /// Полное имя пользователя
    /// </summary>
    public string? FullName { get; set; }

    /// <summary>
    /// Путь к домашнему каталогу пользователя 
    /// </summary>
    public string? UserDirectoryPath { get; set; }

    /// <summary>
    /// Адрес электронной почты
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// Вход с использованием пароля Windows
    /// </summary>
    public bool UseNtAuthentification { get; set; }

    /// <summary>
    /// Номер телефона и/или факса пользователя
    /// </summary>
    public string? Phone { get; set; }

    /// <summary>
    /// Адрес в службе Skype
    /// </summary>
    public string? Skype { get; set; }

    /// <summary>
    /// Номер аккаунта в службе мгновенных сообщений ICQ или в других аналогичных
    /// </summary>
    public string? InstantMessagingService { get; set; }

    /// <summary>
    /// URL-адрес домашней страницы пользователя
    /// </summary>
    public string? WebPage { get; set; }

    /// <summary>
    /// Дополнительная информация о пользователе
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Код ревизии пароля
    /// </summary>
    public string? Profile { get; set; }
}
