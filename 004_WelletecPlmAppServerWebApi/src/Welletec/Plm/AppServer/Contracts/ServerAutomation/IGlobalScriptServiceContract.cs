/*
 * Declares the WCF operations for script types, scripts, their archive folders and script runs.
 * Types and scripts are addressed by an int id, and archive folders by a GUID string plus a path
 * inside the folder. Every operation that returns data returns a TableResult, except the string
 * results of Scripts_Replace, Scripts_Run, Scripts_RunOnTheFly and GetGlobalScriptServiceUrl and
 * the int results of the two Register operations.
 */
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ServerAutomation;

/// <summary>
/// Contract of the Global Script Service: script types, scripts and their archives, runs (served by GlobalScriptServiceSystem).
/// </summary>
[ServiceContract]
public interface IGlobalScriptServiceContract
{
    [OperationContract]
    TableResult Scripts_GetEncodings();

    [OperationContract]
    int Scripts_RegisterType(string name, string description, string extension, string executeCommand, string executeArguments, int scriptBuildType, bool isInjectiveLib, object preBuildCommands, int scriptEncodingId, int scriptWorkArea);

    /// <summary>
    /// Unlike Scripts_RegisterType, the encoding id is typed object here, so it may be null, while
    /// build type and work area stay int.
    /// </summary>
    [OperationContract]
    void Scripts_UpdateType(int id, string newName, string newDescription, string newExtension, string newExecuteCommand, string newExecuteArguments, int newScriptBuildType, bool newIsInjectiveLib, object newPreBuildCommands, object newScriptEncodingId, int newScriptWorkArea);

    [OperationContract]
    void Scripts_DeleteType(int id);

    [OperationContract]
    TableResult Scripts_GetAllTypes();

    [OperationContract]
    TableResult Scripts_GetTypeById(int id);

    /// <summary>
    /// Build type, injective-lib flag, pre-build commands and encoding id are object here, though
    /// Scripts_RegisterType takes build type as int and the flag as bool; an object parameter may
    /// carry null, which int and bool cannot.
    /// </summary>
    [OperationContract]
    int Scripts_Register(object content, string contentFileName, string name, string description, string executeFilePath, int typeId, string executeCommand, string executeArguments, object scriptBuildType, object isInjectiveLib, object preBuildCommands, object scriptEncodingId);

    [OperationContract]
    string Scripts_Replace(int id, object newContent, string newContentFileName, string newName, string newDescription, int newTypeId, string newExecuteFilePath, string newExecuteCommand, string newExecuteArguments, object newScriptBuildType, object newIsInjectiveLib, object newPreBuildCommands, object newScriptEncodingId);

    /// <summary>
    /// Unlike Scripts_Replace, this operation changes settings only: it takes no new content, file
    /// path or type id, and it returns nothing.
    /// </summary>
    [OperationContract]
    void Scripts_Update(int id, string newName, string newDescription, string newExecuteCommand, string newExecuteArguments, object newScriptBuildType, object newIsInjectiveLib, object newPreBuildCommands, object newScriptEncodingId);

    [OperationContract]
    void Scripts_UpdateMainFilePath(int id, string newExecuteFilePath);

    [OperationContract]
    void Scripts_Delete(int id);

    [OperationContract]
    TableResult Scripts_GetAll();

    [OperationContract]
    TableResult Scripts_GetById(int id);

    [OperationContract]
    TableResult Scripts_GetByFolderGuid(string guid);

    [OperationContract]
    TableResult Scripts_DownloadArchive(int id);

    /// <summary>
    /// Runs a stored script by id. Server address, sessionGuid, database, login, password and user
    /// data are passed with each call, and runScriptTimeOut is object, so it may be null.
    /// </summary>
    [OperationContract]
    string Scripts_Run(int id, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun);

    /// <summary>
    /// Takes the content parameters of Scripts_Register together with the run parameters of
    /// Scripts_Run, but no name or description.
    /// </summary>
    [OperationContract]
    string Scripts_RunOnTheFly(object content, string contentFileName, string executeFilePath, int typeId, string executeCommand, string executeArguments, object scriptBuildType, object isInjectiveLib, object preBuildCommands, object scriptEncodingId, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun);

    [OperationContract]
    TableResult Scripts_GetFolderStructure(string guid);

    [OperationContract]
    TableResult Scripts_DownloadFolderFile(string guid, string path);

    [OperationContract]
    TableResult Scripts_DownloadFolderDirectory(string guid, string path);

    /// <summary>
    /// Archive edits name the folder by GUID and a path inside it; the operations that carry
    /// content also take extractArchive.
    /// </summary>
    [OperationContract]
    void Scripts_CreateArchiveDirectory(string guid, string parentDirectoryPath, string directoryName, object content, string contentFileName, bool extractArchive);

    [OperationContract]
    void Scripts_CreateArchiveFile(string guid, string parentDirectoryPath, object content, string contentFileName, bool extractArchive);

    [OperationContract]
    void Scripts_UpdateArchiveDirectory(string guid, string directoryPath, string newDirectoryPath, object content, string contentFileName, bool extractArchive);

    [OperationContract]
    void Scripts_UpdateArchiveFile(string guid, string filePath, string newFilePath, object content, string contentFileName, bool extractArchive);

    [OperationContract]
    void Scripts_DeleteArchiveDirectory(string guid, string directoryPath);

    [OperationContract]
    void Scripts_DeleteArchiveFile(string guid, string filePath);

    [OperationContract]
    TableResult GSSHealthCheck();

    [OperationContract]
    string GetGlobalScriptServiceUrl();

    [OperationContract]
    TableResult Scripts_GetMainFiles(int id);

    /// <summary>
    /// The Ex variants take the work area as object, while Scripts_RegisterType and
    /// Scripts_UpdateType take it as int.
    /// </summary>
    [OperationContract]
    TableResult Scripts_GetAllTypesEx(object workArea);

    [OperationContract]
    TableResult Scripts_GetAllEx(object workArea);
}
