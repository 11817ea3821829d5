namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий должности из роли
/// </summary>
public sealed class PostFromRoleDto
{
    /// <summary>
    /// Идентификатор должности
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Имя должности
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Описание должности
    /// </summary>
    public string Description { get; set; }
}
