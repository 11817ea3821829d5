using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Backup;

/// <summary>
/// Ответ о состоянии резервного копирования базы данных и файлового хранилища.
/// </summary>
[DataContract]
public class FullBackupStatusResponse
{
    /// <summary>
    /// Общее состояние резервного копирования.
    /// </summary>
    [DataMember(Name = "status")]
    public FullBackupStatus Status { get; set; }
    
    /// <summary>
    /// Состояние резервного копирования базы данных.
    /// </summary>
    [DataMember(Name = "database")]
    public BackupStatus Database { get; set; }
    
    /// <summary>
    /// Сообщение об ошибке при резервном копировании базы данных.
    /// </summary>
    [DataMember(Name = "databaseErrorMessage")]
    public string DatabaseErrorMessage { get; set; }

    /// <summary>
    /// Список состояний архивов, сохраняемых при резервном копировании.
    /// </summary>
    [DataMember(Name = "fileArchives")]
    public List<FileArchiveStatus> FileArchives { get; set; } = new List<FileArchiveStatus>();
}
