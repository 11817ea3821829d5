namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий данные для регистрации роли
/// </summary>
public class RegisterRoleDto
{
    /// <summary>
    /// Наименование регистрируемой роли
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Полное наименование регистрируемой роли
    /// </summary>
    public string? FullName { get; set; }
    
    /// <summary>
    /// является ли регистрируемая роль администраторской
    /// </summary>
    public bool IsAdmin { get; set; }
}
