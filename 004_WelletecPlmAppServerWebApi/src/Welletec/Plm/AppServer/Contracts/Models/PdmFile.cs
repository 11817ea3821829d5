using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models;

/// <summary>
/// Представляет свойства файла в хранилище.
/// </summary>
[DataContract]
public class PdmFile : IPdmFile
{
    /// <summary>
    /// Идентификатор файла.
    /// </summary>
    [DataMember(Name = "id")]
    public int Id { get; set; }

    /// <summary>
    /// Идентификатор документа, в котором находится файл.
    /// </summary>
    [DataMember(Name = "documentId")]
    public int DocumentId { get; set; }

    /// <summary>
    /// Путь к файлу.
    /// </summary>
    [DataMember(Name = "path")]
    public FilePath Path { get; set; }

    /// <inheritdoc cref="PdmProjectFile.IsReadOnly"/>
    public bool IsReadOnly => true;

    /// <summary>
    /// Свойства файла, задаваемые пользователем.
    /// </summary>
    [DataMember(Name = "properties")]
    public FileProperties Properties { get; set; }

    /// <inheritdoc cref="PdmProjectFile.ForceUniqueName"/>
    [DataMember(Name = "forceUniqueName")]
    public bool ForceUniqueName { get; set; }
}
