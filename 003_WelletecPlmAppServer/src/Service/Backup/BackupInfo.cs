/*
 * Holds the state of one backup run: database status, task and error text, per-archive statuses,
 * and a start time that is used to expire the entry.
 */
using Welletec.Plm.AppServer.Contracts.DTO.Backup;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Service.Backup;

public class BackupInfo
{
    public BackupStatus DatabaseStatus { get; internal set; }
    public DatabaseBackupTask DatabaseTask { get; internal set; }
    public string DatabaseErrorMessage { get; internal set; } = string.Empty;
    public List<FileArchiveBackupInfo> FileArchivesStatuses { get; internal set; }
    public DateTimeOffset StartedAt { get; internal set;}
}
