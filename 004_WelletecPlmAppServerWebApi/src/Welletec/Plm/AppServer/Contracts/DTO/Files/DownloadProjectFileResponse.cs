using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Files;

/// <summary>
/// DownloadId is nullable, so a response may carry project file metadata with no download to fetch.
/// </summary>
[DataContract]
public class DownloadProjectFileResponse
{
    /// <summary>
    /// Идентификатор загрузки файла. Будет находиться его в пути для
    /// получения файла из временного хранилища.
    /// </summary>
    [DataMember(Name = "downloadId")]
    public Guid? DownloadId { get; set; }

    /// <summary>
    /// Файл в проекте.
    /// </summary>
    [DataMember(Name = "file")]
    public PdmProjectFile File { get; set; }
}
