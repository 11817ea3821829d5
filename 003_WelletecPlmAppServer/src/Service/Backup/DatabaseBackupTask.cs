using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Service.Backup;

/// <summary>
/// The running backup of the database within a full backup: where it writes and the work itself.
/// </summary>
public class DatabaseBackupTask
{
    public DatabaseBackupTask(string backupName, string backupPath, Task task)
    {
        BackupName = backupName;
        BackupPath = backupPath;
        Task = task;
    }

    public string BackupName { get; }
    public string BackupPath { get; }
    public Task Task { get; }
}
