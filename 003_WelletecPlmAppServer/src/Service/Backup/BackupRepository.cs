/*
 * Keeps backup state in memory, keyed by backup name, in a concurrent dictionary. Add and Update
 * both overwrite any existing entry, and Get returns null for an unknown name.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;


namespace Welletec.Plm.AppServer.Service.Backup;

public class BackupRepository
{
    private readonly ConcurrentDictionary<string, BackupInfo> _backups = new();

    internal BackupInfo? Get(string backupName)
        => _backups.TryGetValue(backupName, out BackupInfo result) ? result : null;

    internal void Add(string backupName, BackupInfo backupInfo)
    {
        _backups[backupName] = backupInfo;
    }

    internal void Update(string backupName, BackupInfo backupInfo)
    {
        _backups[backupName] = backupInfo;
    }

    internal void CleanUp()
    {
        // Removes entries that started more than one day ago. ToList takes a snapshot before
        // removal begins. An entry started 25 hours ago is removed; one started 23 hours ago
        // stays.
        var oldBackupInfos = _backups.Where(b => (DateTimeOffset.UtcNow - b.Value.StartedAt) > TimeSpan.FromDays(1)).ToList();

        foreach (var oldBackupInfo in oldBackupInfos)
        {
            _backups.TryRemove(oldBackupInfo.Key, out _);
        }
    }


}
