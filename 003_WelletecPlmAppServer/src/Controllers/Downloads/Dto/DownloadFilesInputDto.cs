#nullable enable

namespace Welletec.Plm.AppServer.Controllers.Downloads.Dto;

/// <summary>
/// Identifies a file by document id, file name and directory. Trailing backslashes in FilePath are
/// ignored when matching.
/// </summary>
public class DownloadFilesInputDto
{
    /// <summary>
    /// Id документа
    /// </summary>
    public int DocumentId { get; set; }

    /// <summary>
    /// Наименование файла
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// Путь к файлу
    /// </summary>
    public string? FilePath { get; set; }
}
