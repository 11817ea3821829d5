/*
 * Declares the database administration service contract, one interface exposed both as a WCF
 * service and, through a fixed GUID and a custom attribute, as a COM interface. Most operations
 * return TableResult rows or nothing. A few are marked ComExportIgnore, and these use DataTable,
 * typed DTO lists, Guid or backup response types instead. Storages are addressed by int id in some
 * calls and by string or Guid id in others, and GetFileStorageId converts a Guid to the int form.
 * Operations under the Obsolete region still compile for callers, but with warnings.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.DTO.Backup;
using AppServer.Contracts.DTO.FileStorageTest;

namespace Welletec.Plm.AppServer.Contracts {
  /// <summary>
  /// The Guid attribute pins the COM interface identifier. COM clients bind to this value, so
  /// changing it breaks clients that were registered against the old one.
  /// </summary>
  [ServiceContract]
	[Guid("4D92D884-AFD1-4F82-906A-33DC281C3930")]
	[ComExportInterface("IDbAdministrator")]
	public interface IDbAdministratorContract {

    /// <summary>
    /// The Name property sets the operation's wire name, so clients call DbAdmin_GetDbProperties
    /// rather than GetDbProperties. Renaming the C# method alone leaves the wire name unchanged.
    /// </summary>
    [OperationContract(Name = "DbAdmin_GetDbProperties")]
    TableResult GetDbProperties();

    /// <summary>
    /// Returns a DataTable, unlike the TableResult of GetDbProperties, and it also has its own
    /// explicit wire name.
    /// </summary>
    [OperationContract(Name = "DbAdmin_GetDatabaseProperties")]
    [ComExportIgnore]
    DataTable GetDatabaseProperties();

		[OperationContract]
		[ComExportComPlusImpersonate]
		object ConnectToDb(string dbName, string userName, string password);

		[OperationContract]
		void SetDbProperty(string stParamName, string stParamValue);

		/// <summary>
		/// OpenJournal2 covers the same query without the category argument, and it takes
		/// operations as a string instead of a single int.
		/// </summary>
		[OperationContract]
		TableResult OpenJournal(int category, object dtStart, object dtEnd, string obj, string users, int operation);

    [OperationContract]
    TableResult OpenJournal2(object dateStart, object dateEnd, string objectMask, string users, string operations);

    [OperationContract]
		void ClearJournal();

		[OperationContract]
		void TruncateJournal(object count);

    [OperationContract]
    TableResult GetActorList();

    [OperationContract]
    TableResult GetFileArchives();

    [OperationContract]
    int GetFileCountOnArchive(int archId);

    [OperationContract]
    TableResult GetFilesForTest(int archId);

    /// <summary>
    /// WCF carries out parameters back in the reply message, so a remote caller receives oldSize
    /// and newSize along with the bool result. RepareStorageFreeSpace has the same shape.
    /// </summary>
    [OperationContract]
    bool RepareArchMap(int archId, out long oldSize, out long newSize);

    [OperationContract]
    void DelFileArchive(string name);

    [OperationContract]
    TableResult GetFANetDir();

    [OperationContract]
    long SpaceUsed(int archId, int clusterSize);

    [OperationContract]
    TableResult GetFileArchiveInfo(int archId);

    [OperationContract]
    int GetFileCountOnStorage(int storageId);

    [OperationContract]
    int GetAltViewCountOnStorage(int storageId);

    [OperationContract]
    void RepareFileInfo(int fileId, long newSize, long newCrc);

    /// <summary>
    /// This operation and the overload below share a C# name. WCF needs unique operation names
    /// within a contract, so the overload is exposed as RunFileStorageTest_Internal.
    /// </summary>
    [OperationContract]
    TableResult RunFileStorageTest(int storageId, bool shouldCheckMetadata, bool shouldUpdateMetadata);

    [ComExportIgnore]
    [OperationContract(Name = "RunFileStorageTest_Internal")]
    List<FileStorageTestDto> RunFileStorageTest(int storageId);

    /// <summary>
    /// UpdateFilesMetadata and CleanupLinks are the typed-DTO counterparts of
    /// UpdateMetadataFilesOnStorage and CleanupBrokenLinks, which take untyped object[] rows.
    /// </summary>
    [ComExportIgnore]
    [OperationContract]
    List<UpdateMetadataOutputDto> UpdateFilesMetadata(int storageId, List<UpdateMetadataInputDto> files);

    [ComExportIgnore]
    [OperationContract]
    List<CleanupLinksOutputDto> CleanupLinks(int storageId, List<CleanupLinksInputDto> files);

    /// <summary>
    /// The argument order differs between these calls: here fileDataList comes before storageId,
    /// while CleanupBrokenLinks takes storageId first.
    /// </summary>
    [OperationContract]
    TableResult DeleteJunkFilesFromStorage(object[] fileDataList, int storageId);

    [OperationContract]
    TableResult UpdateMetadataFilesOnStorage(object[] fileDataList);

    /// <summary>
    /// Rows of fileDataList are [Id, Description, ContentType]; the result has _ID, _DESCRIPTION,
    /// _ERROR_CODE, _ERROR per file.
    /// </summary>
    [OperationContract]
    TableResult CleanupBrokenLinks(int storageId, object[] fileDataList);

    [OperationContract]
    bool RepareStorageFreeSpace(int storageId, out long oldSize, out long newSize);

    [OperationContract]
    TableResult GetFileLocation(long fileSize);

    /// <summary>
    /// The archive, storage and database variants share the same trailing filter parameters in the
    /// same order. Only the leading archId or storageId differs, and the database variant has
    /// neither.
    /// </summary>
    [OperationContract]
    TableResult GetFilesFromArchive(int archId, string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize);

    [OperationContract]
    TableResult GetFilesFromStorage(int storageId, string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize);

    [OperationContract]
    TableResult GetFilesFromDb(string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize);

    [OperationContract]
    TableResult GetSecondaryViewsFromDb(string sizeComparisonSign, long size);

    [OperationContract]
    TableResult GetSecondaryViewsFromStorage(int storageId, string sizeComparisonSign, long size);

    [OperationContract]
    void MoveFileToDb(int fileId, string fileName);

    /// <summary>
    /// The move operations identify storages by GUID string rather than int id.
    /// MoveSecondaryViewFromStorageToStorage takes both source and target GUIDs, but
    /// MoveFileFromStorageToStorage takes only the target.
    /// </summary>
    [OperationContract]
    void MoveFileFromDbToStorage(object[] fileDataList, string targetStorageGuid);

    [OperationContract]
    void MoveFileFromStorageToDb(object[] fileDataList, string sourceStorageGuid);

    [OperationContract]
    void MoveFileFromStorageToStorage(object[] fileDataList, string targetStorageGuid);

    [OperationContract]
    void MoveFileFromArchiveToStorage(object[] fileDataList, string targetStorageGuid);

    [OperationContract]
    void MoveSecondaryViewFromDbToStorage(object[] secondaryViewsData, string targetStorageGuid);

    [OperationContract]
    void MoveSecondaryViewFromStorageToDb(object[] secondaryViewsData, string sourceStorageGuid);

    [OperationContract]
    void MoveSecondaryViewFromStorageToStorage(object[] secondaryViewsData, string sourceStorageGuid, string targetStorageGuid);

    [OperationContract]
    TableResult GetLockInfo();

    /// <summary>
    /// An explicit wire name is set here, so the operation is called as DbAdmin_GetLockedObjects.
    /// </summary>
    [OperationContract(Name = "DbAdmin_GetLockedObjects")]
    TableResult GetLockedObjects(int lockId);

    [OperationContract]
    TableResult GetLockedFiles(int lockId);

    [OperationContract]
    void UndoCheckOut(int lockId);

    [OperationContract]
    int GetCurrentUID();

    [OperationContract]
    TableResult GetActivity();

    [OperationContract]
    void KillActivity(int processId, int userId);

    [OperationContract]
    void KillSessions(string[] dbSessionIds);

    /// <summary>
    /// The returned Guid has the same type as the backupId parameter of CheckStorageBackupStatus,
    /// which also takes the same storage Guid. Status is therefore checked with a separate call
    /// after this one.
    /// </summary>
    [ComExportIgnore]
    [OperationContract]
    Guid CreateStorageBackup(Guid fileStorageGuid, string typeFilter);

    [ComExportIgnore]
    [OperationContract]
    BackupStatusResponse CheckStorageBackupStatus(Guid fileStorageGuid, Guid backupId);

    /// <summary>
    /// The full backup flow works the same way, but the identifier passed between CreateFullBackup
    /// and CheckFullBackupStatus is a string rather than a Guid.
    /// </summary>
    [ComExportIgnore]
    [OperationContract]
    string CreateFullBackup(string backupName, string backupPath);

    [ComExportIgnore]
    [OperationContract]
    FullBackupStatusResponse CheckFullBackupStatus(string backupId);

    [OperationContract]
    TableResult ReadRlReplaceChar();

    [OperationContract]
    TableResult SameStkeyattrList();

    [OperationContract]
    void NewRlReplaceChar(string stFrom, string stTo);

    [OperationContract]
    void DelRlReplaceChar(string stFrom);

    [OperationContract]
    void UpdateRlReplaceChar(string stFrom, string stFromNew, string stTo);

    [OperationContract]
    int GetHashFlag();

    [OperationContract]
    void RecalcHash();

    [OperationContract]
    void ChangeHashFlag(int flag);

    [OperationContract]
    bool IsUseSynch();

    [OperationContract]
    void ExitFromSynch();

    /// <summary>
    /// SetSynchProperties and SetSynchProperty have the same parameter types. They differ only in
    /// the name of the third int, propValue versus propType.
    /// </summary>
    [OperationContract]
    void SetSynchProperties(string property, string value, int propValue, int readOnly);

    [OperationContract]
    void SetSynchProperty(string property, string value, int propType, int readOnly);

    [OperationContract]
    void CreateDPC(string name);

    [OperationContract]
    void UpdateDPC(int organizationId);

    [OperationContract]
    string GetFileLoadPath();

    [OperationContract]
    bool IsActiveSynchOrganization();

    [OperationContract]
    int AddSynchOrganization(string name, bool isActive, string unloadPath);

    [OperationContract]
    void DelSynchOrganization(int organizationId);

    [OperationContract]
    TableResult GetSubsForUnload(int numPacket);

    [OperationContract]
    TableResult GetSubsForUnloadOrg(int numPacket, int orgTo);

    [OperationContract]
    string GetConfUnloadPath(int organizationId);

    [OperationContract]
    void SetOrgProperties(int organizationId, bool isActive, string nameOrg, string unloadPath);

    [OperationContract]
    void SetOrgProperty(int organizationId, string property, string value, int propType, int readOnly);

    [OperationContract]
    TableResult GetOrgProperties(int organizationId, int typeId);

    [OperationContract]
    TableResult GetConfigPool();

    [OperationContract]
    void RegUnloadConf(int organizationid);

    [OperationContract]
    TableResult GetSynchConfigTable(string procname, string parameters);

    [OperationContract]
    TableResult GetSpecCharSubstitutes();

    [OperationContract]
    void SaveSpecCharSubstitutes(object[] specCharSubstitutes);


    /// <summary>
    /// The string returned here has the same type as the id parameter of the rename,
    /// certificate-replace and unregister operations below, and as serviceId in CreateFileStorage.
    /// </summary>
    [OperationContract]
    string RegisterFileStorageService(string name, byte[] certificate);

    [OperationContract]
    void RenameFileStorageService(string id, string name);

    [OperationContract]
    void ReplaceFileStorageServiceCertificate(string id, byte[] certificate);

    [OperationContract]
    void UnregisterFileStorageService(string id);

    [OperationContract]
    TableResult GetFileStorageServices();

    /// <summary>
    /// CreateFileStorage returns an int and also passes back a string through guidStorage. The
    /// storage operations below take that string id, except GetFileStorageInfo, which takes an int.
    /// </summary>
    [OperationContract]
    int CreateFileStorage(string serviceId, string name, int capacity, out string guidStorage);

    [OperationContract]
    void RenameFileStorage(string id, string newName);

    [OperationContract]
    void ResizeFileStorage(string id, int newCapacity);

    [OperationContract]
    TableResult GetFileStorageInfo(int id);

    [OperationContract]
    void DeleteFileStorage(string id);

    [OperationContract]
    TableResult GetFileStorages(string id);

    /// <summary>
    /// Converts a storage Guid to the int id, which is what the int-keyed operations such as
    /// GetFileCountOnStorage need.
    /// </summary>
    [ComExportIgnore]
    [OperationContract]
    int GetFileStorageId(Guid storageGuid);

    [OperationContract]
    TableResult GetJournalOperations();

    #region Obsolete

    /// <summary>
    /// The Obsolete attribute is given only a message and no error flag. Callers therefore get a
    /// compiler warning rather than an error, and the operation stays on the service contract. The
    /// messages state that network folders are no longer supported as file archives.
    /// </summary>
    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    int NewFileArchive(string name, string netDir, int folders, int subFolders, int files, int clusterSize, int maxSize);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    void UpdateFileArchive(string name, string newName, string netDir, int folders, int subFolders, int files, int clusterSize, int maxSize);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    long GetFreeSpaceOnArchive(int archId);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    TableResult GetFilesOnArchive(int archId);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    TableResult GetFileLocationOnArchive(int archId);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    TableResult CheckFreeSpace();

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    TableResult GetFileArchivesSummary(string fileName, bool useDate, DateTime dateStart, DateTime dateEnd, bool useLimit, string sizeComparison, long limitSize);

    [Obsolete("Метод API устарел. Функциональность работы с сетевыми папками в качестве файловых архивов не поддерживается.")]
    [OperationContract]
    void MoveFileToArchive(int fileId, int archId, string fileName, long fileSize);

    /// <summary>
    /// The encrypted-file operations carry the same kind of warning, saying that encrypted files
    /// are not supported.
    /// </summary>
    [Obsolete("Метод API устарел. Функциональность работы с зашифрованными файлами не поддерживается.")]
    [OperationContract]
    TableResult GetCryptedFiles();

    [Obsolete("Метод API устарел. Функциональность работы с зашифрованными файлами не поддерживается.")]
    [OperationContract]
    string GetCryptedFile(int docId, string filename, string localname);

    [Obsolete("Метод API устарел. Функциональность работы с зашифрованными файлами не поддерживается.")]
    [OperationContract]
    void SaveDecryptedFile(int fileId, string filePath);

    /// <summary>
    /// Only this read of synchronization properties is obsolete. The setters and the other
    /// synchronization operations above are not marked.
    /// </summary>
    [Obsolete("Метод API устарел. Функциональность системы синхронизации не поддерживается.")]
    [OperationContract]
    TableResult GetSynchProperties();

    #endregion
  }
}
