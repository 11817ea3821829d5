using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Files;

/// <summary>
/// Запрос на получение файла из версии документа в локальное хранилище.
/// </summary>
[DataContract]
public class DownloadFileRequest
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
    /// Идентификатор файла.
    /// </summary>
    [DataMember(Name = "fileId")]
    public int FileId { get; set; }

    /// <summary>
    /// Путь к файлу относительно корневой папки хранилища.
    /// </summary>
    [DataMember(Name = "path")]
    public FilePath Path { get; set; }

    /// <summary>
    /// Настройки выгрузки файла.
    /// </summary>
    [DataMember(Name = "options")]
    public ExtractFileToTempOptions Options { get; set; }

    /// <summary>
    /// Свойства файла, задаваемые пользователем.
    /// </summary>
    [DataMember(Name = "properties")]
    public FileProperties Properties { get; set; }
}
