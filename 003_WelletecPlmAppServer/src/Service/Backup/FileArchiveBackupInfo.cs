using System;
using Welletec.Plm.AppServer.Contracts.DTO.Backup;

namespace Welletec.Plm.AppServer.Service.Backup;

/// <summary>
/// The backup of one file archive within a full backup; what the full backup's status reports of it
/// (FileArchiveStatus).
/// </summary>
public class FileArchiveBackupInfo
{
    public Guid Id { get; internal set; }
    public BackupStatus Status { get; internal set; }
    public double Progress { get; internal set; }
    public string ErrorMessage { get; internal set; } = string.Empty;
}
