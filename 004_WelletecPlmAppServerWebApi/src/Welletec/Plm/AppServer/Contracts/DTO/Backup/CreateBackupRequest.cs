using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Backup;

/// <summary>
/// Запрос резервного копирования файлового хранилища.
/// </summary>
public class CreateBackupRequest
{
    /// <summary>
    /// Уникальный глобальный идентификатор файлового хранилища.
    /// </summary>
    [DataMember(Name = "fileStorageGuid")]
    public Guid FileStorageGuid { get; set; }

    /// <summary>
    /// Строка, содержащая маску для файлов, включаемых в резервную копию. Если задано null или пустая строка, в резервную копию включаются все файлы.
    /// </summary>
    [DataMember(Name = "typeFilter")]
    public string TypeFilter { get; set; }
}
