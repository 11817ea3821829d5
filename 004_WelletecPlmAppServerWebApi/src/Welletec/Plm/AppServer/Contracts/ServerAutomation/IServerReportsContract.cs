/*
 * Declares the WCF operations that join a script with a report template into a server report, and
 * that list, update, delete and generate such reports. Reports are addressed by an int id, scripts
 * by a scriptGuid string and templates by an archiveGuid string. Generation either takes the
 * sessionGuid and login parameters or, in the Unsafe forms, does without them. Each form has a
 * variant that returns a TableResult and an Async variant that returns a long.
 */
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ServerAutomation;

/// <summary>
/// Contract of server reports: a report script with a report template, registered, listed and generated (served by ServerReportsSystem).
/// </summary>
[ServiceContract]
public interface IServerReportsContract
{
    /// <summary>
    /// The four Register operations cover each pairing of a new or existing script with a new or
    /// existing template; those named with Id take a GUID string, scriptGuid or archiveGuid, in
    /// place of content.
    /// </summary>
    [OperationContract]
    int Reports_RegisterByScriptAndReportTemplate(string name, string description, object folderId, int usageType, object scriptContent, string scriptContentFileName, string scriptName, string scriptDescription, string scriptExecuteFilePath, int scriptTypeId, string scriptExecuteCommand, string scriptExecuteArguments, object scriptBuildType, object isInjectiveLib, object scriptPreBuildCommands, object scriptEncodingId, object serverTemplateContent, string serverTemplateContentFileName, string serverTemplateName, string serverTemplateDescription);

    [OperationContract]
    int Reports_RegisterByScriptAndReportTemplateId(string name, string description, object folderId, int usageType, object scriptContent, string scriptContentFileName, string scriptName, string scriptDescription, string scriptExecuteFilePath, int scriptTypeId, string scriptExecuteCommand, string scriptExecuteArguments, object scriptBuildType, object isInjectiveLib, object scriptPreBuildCommands, object scriptEncodingId, string archiveGuid);

    [OperationContract]
    int Reports_RegisterByScriptIdAndReportTemplate(string name, string description, object folderId, int usageType, object serverTemplateContent, string serverTemplateContentFileName, string serverTemplateName, string serverTemplateDescription, string scriptGuid);

    [OperationContract]
    int Reports_RegisterByScriptIdAndReportTemplateId(string name, string description, object folderId, int usageType, string archiveGuid, string scriptGuid);

    /// <summary>
    /// Update relinks a report by scriptGuid and archiveGuid only; it takes no script or template
    /// content.
    /// </summary>
    [OperationContract]
    void Reports_Update(int id, string name, string description, object folderId, int usageType, string archiveGuid, string scriptGuid);

    [OperationContract]
    void Reports_Delete(int id);

    [OperationContract]
    TableResult Reports_GetAll();

    [OperationContract]
    TableResult Reports_GetById(int id);

    [OperationContract]
    TableResult Reports_GetExportFormatsByServerReportId(int id);

    [OperationContract]
    TableResult Reports_GenerateServerReport(int id, object exportFormat, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun);

    /// <summary>
    /// Unlike Reports_GenerateServerReport, this operation takes a displayName and a
    /// callbackServerAddress and returns a long instead of a TableResult.
    /// </summary>
    [OperationContract]
    long Reports_GenerateAsyncServerReport(int id, string displayName, string callbackServerAddress, object exportFormat, string serverAddress, string sessionGuid, string databaseName, string userLogin, string userPassword, string userData, object runScriptTimeOut, bool isExclusiveRun);

    /// <summary>
    /// The Unsafe operations take the objectIds, reportParameters, confRule and customData strings
    /// in place of the server address, session and login parameters; the preview returns a string.
    /// </summary>
    [OperationContract]
    string Reports_PreviewServerReportUnsafe(int id, string objectIds, string reportParameters, string confRule, string customData, object runScriptTimeOut, bool isExclusiveRun);

    [OperationContract]
    TableResult Reports_GenerateServerReportUnsafe(int id, object exportFormat, string objectIds, string reportParameters, string confRule, string customData, object runScriptTimeOut, bool isExclusiveRun);

    [OperationContract]
    long Reports_GenerateAsyncServerReportUnsafe(int id, string displayName, object exportFormat, string objectIds, string reportParameters, string confRule, string customData, object runScriptTimeOut, bool isExclusiveRun);
}
