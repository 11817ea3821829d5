namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Пользователь в контексте подразделения
/// </summary>
public class UserFromUnitDto
{
    /// <summary>
    /// Идентификатор пользователя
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

    /// <summary>
    /// Идентификатор должности для которой отображается пользователь
    /// </summary>
    public int PostId { get; set; }
}
