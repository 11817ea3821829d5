namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure;

/// <summary>
/// Dto представляющий заместителя должности
/// </summary>
public sealed class DeputyPostDto
{
    /// <summary>
    /// Идентификатор должности
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Наименоание должности заместителя
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Полный путь к должности заместителя
    /// </summary>
    public string? FullPathToDeputyPost { get; set; }

    /// <summary>
    /// является ли должность заместителя руководящей
    /// </summary>
    public bool IsManager { get; set; }
}
