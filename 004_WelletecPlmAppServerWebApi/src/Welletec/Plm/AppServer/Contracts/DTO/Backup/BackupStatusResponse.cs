using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.DTO.Backup;

/// <summary>
/// Ответ о состоянии задачи резервного копирования
/// </summary>
[DataContract]
public class BackupStatusResponse
{
    /// <summary>
    /// Состояние задачи резервного копирования.
    /// </summary>
    [DataMember(Name = "status")]
    public BackupStatus Status { get; set; }
    
    /// <summary>
    /// Процент выполнения задачи резервного копирования.
    /// </summary>
    [DataMember(Name = "progress")]
    public double Progress { get; set; }
}
