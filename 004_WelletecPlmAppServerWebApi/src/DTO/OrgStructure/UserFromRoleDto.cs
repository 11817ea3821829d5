namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий пользователей из роли
/// </summary>
public sealed class UserFromRoleDto
{
    /// <summary>
    /// Идентификатор пользователя
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Логин пользователя
    /// </summary>
    public string Login { get; set; }

    /// <summary>
    /// Полное имя пользователя
    /// </summary>
    public string? FullName { get; set; }
}
