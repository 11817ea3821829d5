namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий основную должность пользователя
/// </summary>
public sealed class UserMainPostDto
{
    /// <summary>
    /// Идентификатор
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// полный путь к основной должности пользователя
    /// </summary>
    public string? FullPathToMainPost { get; set; }
}
