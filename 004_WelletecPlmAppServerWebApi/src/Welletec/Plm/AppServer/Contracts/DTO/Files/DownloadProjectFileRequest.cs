using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Files;

/// <summary>
/// Запрос на получение файла из версии документа в проект.
/// </summary>
[DataContract]
public class DownloadProjectFileRequest
{   
    /// <summary>
    /// Идентификатор документа.
    /// </summary>
    [DataMember(Name = "documentId")]
    public int DocumentId { get; set; }

    /// <summary>
    /// Идентификатор версии документа.
    /// </summary>
    [DataMember(Name = "versionId")]
    public int? VersionId { get; set; }

    /// <summary>
    /// Путь к файлу относительно корневой папки проекта.
    /// </summary>
    [DataMember(Name = "path")]
    public FilePath Path { get; set; }

    /// <summary>
    /// Настройки выгрузки файла.
    /// </summary>
    [DataMember(Name = "options")]
    public ExtractFileToWorkOptions Options { get; set; }

    /// <summary>
    /// Свойства файла, задаваемые пользователем.
    /// </summary>
    [DataMember(Name = "properties")]
    public FileProperties Properties { get; set; }
}
