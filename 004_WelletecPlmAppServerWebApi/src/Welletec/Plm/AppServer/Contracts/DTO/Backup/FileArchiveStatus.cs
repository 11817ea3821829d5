using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Backup;

/// <summary>
/// Состояние архива, сохраняемого при резервном копировании.
/// </summary>
[DataContract]
public class FileArchiveStatus
{
    /// <summary>
    /// Идентификатор архива.
    /// </summary>
    [DataMember(Name = "id")]
    public Guid Id { get; set; }
    
    /// <summary>
    /// Состояние резервной копии.
    /// </summary>
    [DataMember(Name = "status")]
    public BackupStatus Status { get; set; }

    /// <summary>
    /// Процент выполнения резервной копии.
    /// </summary>
    [DataMember(Name = "progress")]
    public double Progress { get; set; }

    /// <summary>
    /// Сообщение об ошибке при подготовке к резервному копированию.<br/>Возвращаемый код:
    /// 0 - метод completed,
    /// 1 - не указано имя резервной копии,
    /// 2 - не указан путь сохранения резервной копии,
    /// 3 - хранилище отсутствует,
    /// 4 - для хранилища отсутствуют файлы,
    /// 5 - недостаточно свободного места для резервной копии,
    /// 6 - невозможно использовать резервное копирование в данном состоянии движка,
    /// 7 - недостаточно свободного места для проверки состояния резервной копии,
    /// 8 - некорректное имя резервной копии,
    /// 9 - некорректный путь резервной копии,
    /// 10 - в заданном месте уже существует резервная копия.
    /// </summary>
    [DataMember(Name = "errorMessage")]
    public string ErrorMessage { get; set; }
}
