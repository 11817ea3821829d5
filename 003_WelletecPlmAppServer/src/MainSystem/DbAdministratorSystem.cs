using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppServer.Configuration;
using AppServer.Contracts.DTO.FileStorageTest;
using Welletec.Plm.FileArchiveService.Models;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Backup;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Service.Backup;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The database administrator's tools, for an administrator of the session's database: the client sessions working
   /// in it and their end, the journal of operations, the full backup (the database's dump by pg_dump), the work projects'
   /// locked versions, the database's properties and the file store. The program keeps the files' and the views' contents
   /// in the database (dt_objects.files.content, dt_altviews.views.content); that store is its only file storage, named by
   /// the empty Guid (id 0), each content named on it by its id: its checkup, junk (a view whose document no longer
   /// exists), the size and checksum recorded for a content, its backups (kept in the database) and the clean-up of broken
   /// links. Archives, moves between storages, synchronization and the other members nothing calls are not supported.
   /// </summary>
   internal class DbAdministratorSystem : ServiceComponentBase, IDbAdministratorContract
   {
      /// <summary> The database's file store: the only storage, id 0. </summary>
      private const int DatabaseStorageId = 0;

      private readonly SessionManager _sessionManager;
      private readonly BackupRepository _backups;
      private readonly PasswdIniConfiguration _passwdIni;
      private readonly Welletec.Plm.AppServer.Contracts.ConfigServer.IConnectionContract _connection;

      public DbAdministratorSystem(DbSessionProvider dbSessionProvider, SessionManager sessionManager, BackupRepository backups,
         PasswdIniConfiguration passwdIni, Welletec.Plm.AppServer.Contracts.ConfigServer.IConnectionContract connection)
         : base(dbSessionProvider)
      {
         _sessionManager = sessionManager;
         _backups = backups;
         _passwdIni = passwdIni;
         _connection = connection;
      }

      private void CheckAdmin()
      {
         if (DbLoodsmanSession.CVI_IsRoot(db, Result.Single<DtoCVI_IsRoot>)._ISROOT != 1)
            Error.ThrowCurrentUserIsNotAdmin();
      }

      #region Sessions

      /// <summary>
      /// The sessions of logged-in users in the session's database: _SESSION_ID is the database session id that
      /// KillSessions takes, _UTC_DATE the session's last call.
      /// </summary>
      public TableResult GetActivity()
      {
         CheckAdmin();
         var database = ClientSession.Database;
         var users = DbLoodsmanSession.MD_GetUserList(db, Result.List<DtoMD_GetUserList>).ToDictionary(x => x._ID);
         var rows = InDatabase(database).Select(s =>
         {
            users.TryGetValue(s.UserCredential.UserId, out var user);
            return new DtoDbAdmin_GetActivity
            {
               _ID_USER = s.UserCredential.UserId,
               _NAME = s.Username ?? "",
               _FULLNAME = user?._FULLNAME ?? "",
               _HOST = s.ClientAddress ?? "",
               _UTC_DATE = s.LastCallUtc,
               _COMP_NAME = s.ClientId ?? "",
               _SESSION_ID = s.UserCredential.UserSession,
               _LAST_LOGIN_DATE = user?._LAST_LOGIN_DATE ?? default
            };
         }).ToList();
         return MethodResultSerializer.SerializeList(rows);
      }

      /// <summary> The sessions of the session's database with those database session ids are no longer held. </summary>
      public void KillSessions(string[] dbSessionIds)
      {
         CheckAdmin();
         var ids = (dbSessionIds ?? []).Select(x => Guid.TryParse(x, out var id) ? id : (Guid?)null).ToHashSet();
         foreach (var session in InDatabase(ClientSession.Database).Where(s => ids.Contains(s.UserCredential.UserSession)).ToList())
            _sessionManager.RemoveSession(session);
      }

      private IEnumerable<ClientSession> InDatabase(DbConnectionInfo database) =>
         _sessionManager.GetAllSessions().Where(s => _sessionManager.IsSessionActive(s) && s.UserCredential != null && s.Database != null
            && s.Database.ServerName == database.ServerName
            && string.Equals(s.Database.DatabaseName, database.DatabaseName, StringComparison.OrdinalIgnoreCase));

      #endregion

      #region The journal

      /// <summary> Null (or empty) dates are open bounds; users and operation codes are comma-separated lists. </summary>
      public TableResult OpenJournal2(object dateStart, object dateEnd, string objectMask, string users, string operations)
      {
         CheckAdmin();
         return DbLoodsmanSession.DbAdmin_OpenJournal2(db, ToDate(dateStart), ToDate(dateEnd), objectMask, users, operations, MethodResult);
      }

      private static DateTime? ToDate(object value) =>
         value is null or DBNull || value is string { Length: 0 } ? null : Convert.ToDateTime(value, CultureInfo.InvariantCulture);

      #endregion

      #region The full backup

      /// <summary>
      /// Starts the dump of the session's database (pg_dump, plain SQL as PostgreSqlRestoreDump reads it) into
      /// backupPath/backupName.sql; answers the backup's id, its name. The program has no file archives: the files'
      /// contents are in the dump.
      /// </summary>
      public string CreateFullBackup(string backupName, string backupPath)
      {
         CheckAdmin();
         var database = ClientSession.Database as PostgreSqlConnectionInfo;
         if (database == null)
            Error.ThrowMethodNotSupported();
         var auth = _passwdIni.GetServerAuthData(database.ServerName);
         var info = new BackupInfo { DatabaseStatus = BackupStatus.InProgress, FileArchivesStatuses = [], StartedAt = DateTimeOffset.UtcNow };
         var file = Path.Combine(backupPath ?? "", backupName + ".sql");
         info.DatabaseTask = new DatabaseBackupTask(backupName, backupPath, Task.Run(() => Dump(database, auth, file, info)));
         _backups.Add(backupName, info);
         return backupName;
      }

      private static void Dump(PostgreSqlConnectionInfo database, PasswdIniConfiguration.ServerAuthData auth, string file, BackupInfo info)
      {
         try
         {
            var start = new ProcessStartInfo("pg_dump") { RedirectStandardError = true, UseShellExecute = false };
            foreach (var arg in new[] { "-h", database.Host, "-p", database.Port.ToString(CultureInfo.InvariantCulture), "-f", file, database.DatabaseName })
               start.ArgumentList.Add(arg);
            if (auth?.Login != null)
            {
               start.ArgumentList.Insert(0, "-U");
               start.ArgumentList.Insert(1, auth.Login);
            }
            start.Environment["PGPASSWORD"] = auth?.Password ?? "";
            using var process = Process.Start(start);
            var error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            info.DatabaseErrorMessage = process.ExitCode == 0 ? string.Empty : error.Trim();
            info.DatabaseStatus = process.ExitCode == 0 ? BackupStatus.Completed : BackupStatus.Failed;
         }
         catch (Exception ex)
         {
            info.DatabaseErrorMessage = ex.Message;
            info.DatabaseStatus = BackupStatus.Failed;
         }
      }

      /// <summary> NotFound for an unknown id; else the state of the database's dump and of the archives (none). </summary>
      public FullBackupStatusResponse CheckFullBackupStatus(string backupId)
      {
         CheckAdmin();
         var info = backupId == null ? null : _backups.Get(backupId);
         if (info == null)
            return new FullBackupStatusResponse { Status = FullBackupStatus.NotFound };
         var archives = info.FileArchivesStatuses.Select(x => new FileArchiveStatus { Id = x.Id, Status = x.Status, Progress = x.Progress, ErrorMessage = x.ErrorMessage }).ToList();
         var states = archives.Select(x => x.Status).Append(info.DatabaseStatus).ToList();
         return new FullBackupStatusResponse
         {
            Status = states.Contains(BackupStatus.Failed) ? FullBackupStatus.Failed
               : states.All(x => x == BackupStatus.Completed) ? FullBackupStatus.Completed : FullBackupStatus.InProgress,
            Database = info.DatabaseStatus,
            DatabaseErrorMessage = info.DatabaseErrorMessage,
            FileArchives = archives
         };
      }

      #endregion

      #region The file storage

      /// <summary> The empty Guid names the database's store; no other storage is registered. </summary>
      public int GetFileStorageId(Guid storageGuid)
      {
         if (storageGuid != Guid.Empty)
            Error.ThrowStorageNotRegistered(storageGuid);
         return DatabaseStorageId;
      }

      /// <summary>
      /// Rows [Id, Description, ContentType] (0 a version's file, 1 a secondary view): a file whose content is missing
      /// from the store goes. _ERROR_CODE 0 when it went, 1 when there is no such file (a view too: views are saved with
      /// their content, so none has a broken link), 2 when its content is there.
      /// </summary>
      public TableResult CleanupBrokenLinks(int storageId, object[] fileDataList)
      {
         CheckAdmin();
         var rows = new List<DtoDbAdmin_CleanupBrokenLinks>();
         foreach (object[] file in fileDataList ?? [])
         {
            var id = Convert.ToInt32(file[0], CultureInfo.InvariantCulture);
            var code = Convert.ToInt32(file[2], CultureInfo.InvariantCulture) == 0 ? DbLoodsmanSession.DbAdmin_CleanupBrokenLink(db, id) : 1;
            rows.Add(new DtoDbAdmin_CleanupBrokenLinks
            {
               _ID = id,
               _DESCRIPTION = file[1] as string ?? "",
               _ERROR_CODE = code,
               _ERROR = code switch { 0 => "", 1 => $"Объект {id} не найден в хранилище.", _ => $"Содержимое объекта {id} есть в хранилище: ссылка не нарушена." }
            });
         }
         return MethodResultSerializer.SerializeList(rows);
      }

      /// <summary>
      /// The store's faulty contents: 1 junk (a view whose document no longer exists: DeleteJunkFilesFromStorage), 2 a
      /// content missing (a broken link: CleanupBrokenLinks), 3 a size or checksum (CRC-32) recorded other than the
      /// content's (UpdateFilesMetadata).
      /// </summary>
      public List<FileStorageTestDto> RunFileStorageTest(int storageId)
      {
         CheckStore(storageId);
         return DbLoodsmanSession.DbAdmin_GetStoreContents(db, -1, 0, Result.List).Select(c => (Content: c, Code: Fault(c))).Where(x => x.Code != 0)
            .Select(x => new FileStorageTestDto
            {
               Id = x.Content._ID,
               Type = (ObjectType)x.Content._CONTENT_TYPE,
               RelativePath = x.Content._ID.ToString(CultureInfo.InvariantCulture),
               Description = x.Content._NAME,
               ErrorCode = x.Code,
               Error = x.Code switch
               {
                  1 => $"Объект {x.Content._ID} не назван ни одним документом.",
                  2 => $"Содержимое объекта {x.Content._ID} отсутствует в хранилище.",
                  _ => $"Размер или контрольная сумма объекта {x.Content._ID} в базе не совпадают с его содержимым."
               }
            }).ToList();
      }

      private static int Fault(DtoDbAdmin_StoreContent content) =>
         content._IS_JUNK != 0 ? 1 : content._CONTENT == null ? 2 : content._CONTENT.LongLength != content._SIZE || Crc(content._CONTENT) != content._CRC ? 3 : 0;

      private static long Crc(byte[] content) => System.IO.Hashing.Crc32.HashToUInt32(content);

      /// <summary> The size and checksum recorded for each content (by its path on the store) are set from the content. </summary>
      public List<UpdateMetadataOutputDto> UpdateFilesMetadata(int storageId, List<UpdateMetadataInputDto> files)
      {
         CheckStore(storageId);
         return (files ?? []).Select(f =>
         {
            var code = int.TryParse(f.RelativePath, NumberStyles.None, CultureInfo.InvariantCulture, out var id) ? UpdateMetadata((int)f.Type, id) : 1;
            return new UpdateMetadataOutputDto { Type = f.Type, RelativePath = f.RelativePath, ErrorCode = code, Error = MetadataError(code, f.RelativePath) };
         }).ToList();
      }

      /// <summary>
      /// Rows [Id, Description, ContentType]: the database's store keeps a content's metadata in its record, which takes the
      /// content's size and checksum.
      /// </summary>
      public TableResult UpdateMetadataFilesOnStorage(object[] fileDataList)
      {
         CheckAdmin();
         var rows = (fileDataList ?? []).Cast<object[]>().Select(file =>
         {
            var (id, type) = (Convert.ToInt32(file[0], CultureInfo.InvariantCulture), Convert.ToInt32(file[2], CultureInfo.InvariantCulture));
            var code = UpdateMetadata(type, id);
            return new DtoDbAdmin_UpdatedMetadataFile
            {
               _ID = id, _DESCRIPTION = file[1] as string ?? "", _CONTENT_TYPE = type, _ERROR_CODE = code, _ERROR = MetadataError(code, id.ToString(CultureInfo.InvariantCulture))
            };
         }).ToList();
         return MethodResultSerializer.SerializeList(rows);
      }

      /// <summary> 0 the record took the content's size and checksum, 1 no such content, 2 its content is missing. </summary>
      private int UpdateMetadata(int type, int id)
      {
         var content = DbLoodsmanSession.DbAdmin_GetStoreContents(db, type, id, Result.SingleOrDefault);
         if (content?._CONTENT == null)
            return content == null ? 1 : 2;
         DbLoodsmanSession.DbAdmin_SetStoreContentMetadata(db, type, id, content._CONTENT.LongLength, Crc(content._CONTENT));
         return 0;
      }

      private static string MetadataError(int code, string path) => code switch
      {
         0 => "",
         1 => $"Объект {path} не найден в хранилище.",
         _ => $"Содержимое объекта {path} отсутствует в хранилище."
      };

      /// <summary>
      /// Rows [ContentType, path on the store]: a junk content goes. _ERROR_CODE 0 when it went, 1 when there is no such
      /// content, 2 when a document names it (it is not junk).
      /// </summary>
      public TableResult DeleteJunkFilesFromStorage(object[] fileDataList, int storageId)
      {
         CheckStore(storageId);
         var rows = (fileDataList ?? []).Cast<object[]>().Select(file =>
         {
            var (type, path) = (Convert.ToInt32(file[0], CultureInfo.InvariantCulture), file[1] as string ?? "");
            var code = int.TryParse(path, NumberStyles.None, CultureInfo.InvariantCulture, out var id) ? DbLoodsmanSession.DbAdmin_DeleteJunkContent(db, type, id) : 1;
            return new DtoDbAdmin_JunkFile
            {
               _CONTENT_TYPE = type, _PATH_ON_STORAGE = path, _ERROR_CODE = code,
               _ERROR = code switch { 0 => "", 1 => $"Объект {path} не найден в хранилище.", _ => $"Объект {path} назван документом: он не лишний." }
            };
         }).ToList();
         return MethodResultSerializer.SerializeList(rows);
      }

      /// <summary>
      /// A backup of the store: a copy, kept in the database, of its contents whose names a mask of typeFilter matches ('*',
      /// '?'; several separated by ';' or ','; empty: all). Answers the backup's id.
      /// </summary>
      public Guid CreateStorageBackup(Guid fileStorageGuid, string typeFilter)
      {
         CheckStore(GetFileStorageId(fileStorageGuid));
         var id = Guid.NewGuid();
         DbLoodsmanSession.DbAdmin_CreateStoreBackup(db, id, typeFilter);
         return id;
      }

      /// <summary> The state of the store's backup; an unknown one is an error. </summary>
      public BackupStatusResponse CheckStorageBackupStatus(Guid fileStorageGuid, Guid backupId)
      {
         CheckStore(GetFileStorageId(fileStorageGuid));
         var row = DbLoodsmanSession.DbAdmin_GetStoreBackup(db, backupId, Result.Table).Rows.Cast<DataRow>().FirstOrDefault();
         if (row == null)
            Error.ThrowCantGetStorageBackupStatus(fileStorageGuid.ToString(), new KeyNotFoundException($"резервная копия {backupId} не найдена"));
         return new BackupStatusResponse { Status = (BackupStatus)Convert.ToInt32(row["_STATUS"]), Progress = Convert.ToDouble(row["_PROGRESS"]) };
      }

      /// <summary> For an administrator; the database's store (id 0) is the only storage. </summary>
      private void CheckStore(int storageId)
      {
         CheckAdmin();
         if (storageId != DatabaseStorageId)
            Error.ThrowAcrhiveNotRegistered(storageId);
      }

      #endregion

      #region Locks and properties

      /// <summary> The versions that the work project lockId holds, with their type and state. </summary>
      public TableResult GetLockedObjects(int lockId)
      {
         CheckAdmin();
         return DbLoodsmanSession.FILES_GetCheckOutLockedObjects<TableResult>(db, lockId, MethodResult);
      }

      /// <summary> The database's common properties (group 0, as ConfigServer's connection gives them). </summary>
      public DataTable GetDatabaseProperties()
      {
         CheckAdmin();
         return _connection.GetDatabaseProperties(0);
      }

      #endregion

      #region Not called in the program

      public TableResult GetDbProperties() => Error.ThrowMethodNotSupported();

      public object ConnectToDb(string dbName, string userName, string password) => Error.ThrowMethodNotSupported();

      public void SetDbProperty(string stParamName, string stParamValue) => Error.ThrowMethodNotSupported();

      public TableResult OpenJournal(int category, object dtStart, object dtEnd, string obj, string users, int operation) => Error.ThrowMethodNotSupported();

      public void ClearJournal() => Error.ThrowMethodNotSupported();

      public void TruncateJournal(object count) => Error.ThrowMethodNotSupported();

      public TableResult GetActorList() => Error.ThrowMethodNotSupported();

      public TableResult GetFileArchives() => Error.ThrowMethodNotSupported();

      public int GetFileCountOnArchive(int archId) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesForTest(int archId) => Error.ThrowMethodNotSupported();

      public bool RepareArchMap(int archId, out long oldSize, out long newSize)
      {
         oldSize = newSize = default;
         return Error.ThrowMethodNotSupported();
      }

      public void DelFileArchive(string name) => Error.ThrowMethodNotSupported();

      public TableResult GetFANetDir() => Error.ThrowMethodNotSupported();

      public long SpaceUsed(int archId, int clusterSize) => Error.ThrowMethodNotSupported();

      public TableResult GetFileArchiveInfo(int archId) => Error.ThrowMethodNotSupported();

      public int GetFileCountOnStorage(int storageId) => Error.ThrowMethodNotSupported();

      public int GetAltViewCountOnStorage(int storageId) => Error.ThrowMethodNotSupported();

      public void RepareFileInfo(int fileId, long newSize, long newCrc) => Error.ThrowMethodNotSupported();

      public TableResult RunFileStorageTest(int storageId, bool shouldCheckMetadata, bool shouldUpdateMetadata) => Error.ThrowMethodNotSupported();

      public List<CleanupLinksOutputDto> CleanupLinks(int storageId, List<CleanupLinksInputDto> files) => Error.ThrowMethodNotSupported();

      public bool RepareStorageFreeSpace(int storageId, out long oldSize, out long newSize)
      {
         oldSize = newSize = default;
         return Error.ThrowMethodNotSupported();
      }

      public TableResult GetFileLocation(long fileSize) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesFromArchive(int archId, string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesFromStorage(int storageId, string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesFromDb(string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize) => Error.ThrowMethodNotSupported();

      public TableResult GetSecondaryViewsFromDb(string sizeComparisonSign, long size) => Error.ThrowMethodNotSupported();

      public TableResult GetSecondaryViewsFromStorage(int storageId, string sizeComparisonSign, long size) => Error.ThrowMethodNotSupported();

      public void MoveFileToDb(int fileId, string fileName) => Error.ThrowMethodNotSupported();

      public void MoveFileFromDbToStorage(object[] fileDataList, string targetStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveFileFromStorageToDb(object[] fileDataList, string sourceStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveFileFromStorageToStorage(object[] fileDataList, string targetStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveFileFromArchiveToStorage(object[] fileDataList, string targetStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveSecondaryViewFromDbToStorage(object[] secondaryViewsData, string targetStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveSecondaryViewFromStorageToDb(object[] secondaryViewsData, string sourceStorageGuid) => Error.ThrowMethodNotSupported();

      public void MoveSecondaryViewFromStorageToStorage(object[] secondaryViewsData, string sourceStorageGuid, string targetStorageGuid) => Error.ThrowMethodNotSupported();

      public TableResult GetLockInfo() => Error.ThrowMethodNotSupported();

      public TableResult GetLockedFiles(int lockId) => Error.ThrowMethodNotSupported();

      public void UndoCheckOut(int lockId) => Error.ThrowMethodNotSupported();

      public int GetCurrentUID() => Error.ThrowMethodNotSupported();

      public void KillActivity(int processId, int userId) => Error.ThrowMethodNotSupported();

      public TableResult ReadRlReplaceChar() => Error.ThrowMethodNotSupported();

      public TableResult SameStkeyattrList() => Error.ThrowMethodNotSupported();

      public void NewRlReplaceChar(string stFrom, string stTo) => Error.ThrowMethodNotSupported();

      public void DelRlReplaceChar(string stFrom) => Error.ThrowMethodNotSupported();

      public void UpdateRlReplaceChar(string stFrom, string stFromNew, string stTo) => Error.ThrowMethodNotSupported();

      public int GetHashFlag() => Error.ThrowMethodNotSupported();

      public void RecalcHash() => Error.ThrowMethodNotSupported();

      public void ChangeHashFlag(int flag) => Error.ThrowMethodNotSupported();

      public bool IsUseSynch() => Error.ThrowMethodNotSupported();

      public void ExitFromSynch() => Error.ThrowMethodNotSupported();

      public void SetSynchProperties(string property, string value, int propValue, int readOnly) => Error.ThrowMethodNotSupported();

      public void SetSynchProperty(string property, string value, int propType, int readOnly) => Error.ThrowMethodNotSupported();

      public void CreateDPC(string name) => Error.ThrowMethodNotSupported();

      public void UpdateDPC(int organizationId) => Error.ThrowMethodNotSupported();

      public string GetFileLoadPath() => Error.ThrowMethodNotSupported();

      public bool IsActiveSynchOrganization() => Error.ThrowMethodNotSupported();

      public int AddSynchOrganization(string name, bool isActive, string unloadPath) => Error.ThrowMethodNotSupported();

      public void DelSynchOrganization(int organizationId) => Error.ThrowMethodNotSupported();

      public TableResult GetSubsForUnload(int numPacket) => Error.ThrowMethodNotSupported();

      public TableResult GetSubsForUnloadOrg(int numPacket, int orgTo) => Error.ThrowMethodNotSupported();

      public string GetConfUnloadPath(int organizationId) => Error.ThrowMethodNotSupported();

      public void SetOrgProperties(int organizationId, bool isActive, string nameOrg, string unloadPath) => Error.ThrowMethodNotSupported();

      public void SetOrgProperty(int organizationId, string property, string value, int propType, int readOnly) => Error.ThrowMethodNotSupported();

      public TableResult GetOrgProperties(int organizationId, int typeId) => Error.ThrowMethodNotSupported();

      public TableResult GetConfigPool() => Error.ThrowMethodNotSupported();

      public void RegUnloadConf(int organizationid) => Error.ThrowMethodNotSupported();

      public TableResult GetSynchConfigTable(string procname, string parameters) => Error.ThrowMethodNotSupported();

      public TableResult GetSpecCharSubstitutes() => Error.ThrowMethodNotSupported();

      public void SaveSpecCharSubstitutes(object[] specCharSubstitutes) => Error.ThrowMethodNotSupported();

      public string RegisterFileStorageService(string name, byte[] certificate) => Error.ThrowMethodNotSupported();

      public void RenameFileStorageService(string id, string name) => Error.ThrowMethodNotSupported();

      public void ReplaceFileStorageServiceCertificate(string id, byte[] certificate) => Error.ThrowMethodNotSupported();

      public void UnregisterFileStorageService(string id) => Error.ThrowMethodNotSupported();

      public TableResult GetFileStorageServices() => Error.ThrowMethodNotSupported();

      public int CreateFileStorage(string serviceId, string name, int capacity, out string guidStorage)
      {
         guidStorage = default;
         return Error.ThrowMethodNotSupported();
      }

      public void RenameFileStorage(string id, string newName) => Error.ThrowMethodNotSupported();

      public void ResizeFileStorage(string id, int newCapacity) => Error.ThrowMethodNotSupported();

      public TableResult GetFileStorageInfo(int id) => Error.ThrowMethodNotSupported();

      public void DeleteFileStorage(string id) => Error.ThrowMethodNotSupported();

      public TableResult GetFileStorages(string id) => Error.ThrowMethodNotSupported();

      public TableResult GetJournalOperations() => Error.ThrowMethodNotSupported();

      public int NewFileArchive(string name, string netDir, int folders, int subFolders, int files, int clusterSize, int maxSize) => Error.ThrowMethodNotSupported();

      public void UpdateFileArchive(string name, string newName, string netDir, int folders, int subFolders, int files, int clusterSize, int maxSize) => Error.ThrowMethodNotSupported();

      public long GetFreeSpaceOnArchive(int archId) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesOnArchive(int archId) => Error.ThrowMethodNotSupported();

      public TableResult GetFileLocationOnArchive(int archId) => Error.ThrowMethodNotSupported();

      public TableResult CheckFreeSpace() => Error.ThrowMethodNotSupported();

      public TableResult GetFileArchivesSummary(string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize) => Error.ThrowMethodNotSupported();

      public void MoveFileToArchive(int fileId, int archId, string fileName, long fileSize) => Error.ThrowMethodNotSupported();

      public TableResult GetCryptedFiles() => Error.ThrowMethodNotSupported();

      public string GetCryptedFile(int docId, string filename, string localname) => Error.ThrowMethodNotSupported();

      public void SaveDecryptedFile(int fileId, string filePath) => Error.ThrowMethodNotSupported();

      public TableResult GetSynchProperties() => Error.ThrowMethodNotSupported();

      #endregion
   }
}
