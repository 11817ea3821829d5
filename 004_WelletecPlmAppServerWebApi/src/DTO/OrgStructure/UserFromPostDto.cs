namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Пользователь в контексте должности
/// </summary>
public class UserFromPostDto
{
    /// <summary>
    /// Идентификатор
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Имя для входа
    /// </summary>
    public string Login { get; set; }

    /// <summary>
    /// Полное имя
    /// </summary>
    public string FullName { get; set; }

    /// <summary>
    /// Является ли пользователь самой должностью. Если true записи для пользователя и должности одинаковы
    /// </summary>
    public bool IsDeputyPost { get; set; }
}
