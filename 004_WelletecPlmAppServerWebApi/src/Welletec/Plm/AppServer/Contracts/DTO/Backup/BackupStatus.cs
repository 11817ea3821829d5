/*
 * Two status enums share names and values 0 to 2. Only FullBackupStatus adds NotFound as 3.
 */
namespace Welletec.Plm.AppServer.Contracts.DTO.Backup
{
    public enum FullBackupStatus
    {
        InProgress = 0,
        Completed = 1,
        Failed = 2,
        NotFound = 3
    }
    public enum BackupStatus
    {
        InProgress = 0,
        Completed = 1,
        Failed = 2
    }

}
