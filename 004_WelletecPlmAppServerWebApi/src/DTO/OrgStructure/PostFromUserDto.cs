namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий в должности из пользователя
/// </summary>
public sealed class PostFromUserDto
{
    /// <summary>
    /// Идентификатор должности
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// является ли должность основной
    /// </summary>
    public bool IsMain { get; set; }

    /// <summary>
    /// является ли должность заместителем
    /// </summary>
    public bool IsDeputyPost { get; set; }  
}
