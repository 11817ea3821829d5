namespace Welletec.Plm.AppServer.WebApi.DTO.Report;

/// <summary>
/// Входные данные для создания папки
/// </summary>
public sealed class CreateFolderDto
{
    /// <summary>
    /// Имя папки
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Ид родительской папки (создание в корне - null).
    /// </summary>
    public int? ParentId { get; set; }
}
