using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models;

/// <summary>
/// Представляет свойства файла, полученного из проекта.
/// </summary>
[DataContract]
public class PdmProjectFile : IPdmFile
{
    /// <summary>
    /// Основная часть файла.
    /// </summary>
    [DataMember(Name = "base", IsRequired = true)]
    public PdmFile Base { get; set; }

    /// <summary>
    /// Статус добавленного файла.
    /// </summary>
    [DataMember(Name = "status")]
    public FileStatus Status { get; set; }

    /// <inheritdoc/>
    public int Id => Base.Id;

    /// <summary>
    /// Идентификатор документа.
    /// </summary>
    public int DocumentId => Base.DocumentId;

    /// <summary>
    /// Идентификатор проекта.
    /// </summary>
    [DataMember(Name = "projectId")]
    public int ProjectId { get; set; }

    /// <summary>
    /// Новое расположение файла.
    /// </summary>
    [DataMember(Name = "newPath")]
    public FilePath NewPath { get; set; }

    /// <summary>
    /// Путь к созданной копии добавленного файла.
    /// </summary>
    public FilePath Path => NewPath ?? Base.Path;
    
    /// <inheritdoc/>
    /// <remarks>Если значение <see cref="PdmProjectFile.IsReadOnly"/> == false, то файл можно изменять и отображать изменения в клиенте. 
    /// Если значение <see cref="PdmProjectFile.IsReadOnly"/> == true, то любые попытки изменить файл игнорируются.</remarks>
    [DataMember(Name = "isReadOnly")]
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Свойства файла, задаваемые пользователем.
    /// </summary>
    [DataMember(Name = "properties")]
    public FileProperties Properties { get; set; }

    /// <inheritdoc cref="PdmProjectFile.ForceUniqueName"/>
    [DataMember(Name = "forceUniqueName")]
    public bool ForceUniqueName { get; set; }

    /// <summary>
    /// Создает переменные типа <see cref="PdmProjectFile"/>
    /// </summary>
    public PdmProjectFile()
    {
    }

    /// <summary>
    /// Создает переменные типа <see cref="PdmProjectFile"/>
    /// </summary>
    /// <param name="file">Основной объект файла</param>
    /// <exception cref="ArgumentNullException"></exception>
    public PdmProjectFile(PdmFile file)
    {
        // Base must be set before Id, DocumentId or Path are read, because each of them forwards
        // to Base with no null check; the parameterless constructor leaves Base null until
        // deserialization fills it.
        Base = file ?? throw new ArgumentNullException(nameof(file));
    }

    /// <summary>
    /// Статус добавленного в проект файла.
    /// Всегда типа <see cref="FileStatus.IsNew"/>. <br/>
    /// Может быть типа <see cref="FileStatus.IsPreloaded"/>. <br/>
    /// Не может содержать оба значения.
    /// </summary>
    [DataContract]
    public class FileStatus
    {
        /// <summary>
        /// <see langword="true"/>, если это новый файл, добавленный в проект.
        /// </summary>
        [DataMember(Name = "isNew")]
        public bool IsNew { get; set; }

        /// <summary>
        /// <see langword="true"/>, файл будет удален из проекта при подтверждении изменений.
        /// </summary>
        [DataMember(Name = "isDeleted")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// <see langword="true"/>, если файл преобразован в read-only и его содержимое доступно в памяти 
        /// (сервер вернет содержимое файла при загрузке проекта).
        /// </summary>
        [DataMember(Name = "isPreloaded")]
        public bool IsPreloaded { get; set; }
    }
}
