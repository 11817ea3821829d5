namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий ревизию паролей пользователя
/// </summary>
public sealed class UserProfileDto
{
    /// <summary>
    /// Идентификатор
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Имя ревизии паролей
    /// </summary>
    public string Name { get; set; }
}
