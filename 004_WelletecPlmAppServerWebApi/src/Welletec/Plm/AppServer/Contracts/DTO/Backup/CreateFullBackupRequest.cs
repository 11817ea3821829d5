using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Backup;

/// <summary>
/// Запрос резервного копирования базы данных и файлового хранилища.
/// </summary>
public class CreateFullBackupRequest
{
    /// <summary>
    /// Имя резервной копии.
    /// </summary>
    [DataMember(Name = "backupName")]
    public string BackupName { get; set; }
    
    /// <summary>
    /// Абсолютный путь к папке для сохранения резервной копии.
    /// </summary>
    [DataMember(Name = "backupPath")]
    public string BackupPath { get; set; }
}
