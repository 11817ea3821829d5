#nullable enable

namespace Welletec.Plm.AppServer.Controllers.Downloads.Dto;

/// <summary>
/// Identifies a document by type name, name and optional version number instead of an id. It is
/// resolved to an id before its file is checked.
/// </summary>
public class DownloadFilesExInputDto
{
    /// <summary>
    /// Имя типа документа
    /// </summary>
    public string TypeName { get; set; }

    /// <summary>
    /// Наименование документа
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Обозначение документа
    /// </summary>
    public string? VersionNumber { get; set; }

    /// <summary>
    /// Наименование файла
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// Путь к файлу
    /// </summary>
    public string? FilePath { get; set; }
}
