namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для обновления роли
/// </summary>
public sealed class UpdateRoleDataDto
{
    /// <summary>
    /// Новое наименование роли
    /// </summary>
    public string NewName { get; set; }

    /// <summary>
    /// Полное наименование роли
    /// </summary>
    public string? FullName { get; set; }

    /// <summary>
    /// является ли роль администраторской
    /// </summary>
    public bool IsAdmin { get; set; }
}
