/*
 * Declares the WCF operations for server report templates. Reports_RegisterServerTemplate returns
 * an int, and the other operations address a template by an int id or by an archive GUID string.
 * Every other operation that returns data returns an untyped TableResult. File content and export
 * format are typed object, so the contract fixes no type for them.
 */
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ServerAutomation;

/// <summary>
/// Contract of server report templates: registered, listed, downloaded and filled into reports (served by GlobalReportServiceSystem).
/// </summary>
[ServiceContract]
public interface IGlobalReportServiceContract
{
    [OperationContract]
    TableResult Reports_GetAllServerTemplateTypes();

    [OperationContract]
    int Reports_RegisterServerTemplate(object content, string contentFileName, string name, string description);

    [OperationContract]
    void Reports_ReplaceServerTemplate(int id, object newContent, string newContentFileName, string newName, string newDescription);

    [OperationContract]
    void Reports_DeleteServerTemplate(int id);

    [OperationContract]
    TableResult Reports_GetAllServerTemplates();

    [OperationContract]
    TableResult Reports_GetServerTemplateById(int id);

    [OperationContract]
    TableResult Reports_GetServerTemplateByArchiveGuid(string archiveGuid);

    [OperationContract]
    TableResult Reports_DownloadServerTemplate(int id);

    [OperationContract]
    TableResult Reports_GenerateInternalServerReport(int serverTemplateId, object exportFormat, string runScriptData);

    [OperationContract]
    TableResult Reports_GenerateInternalServerReportFromArchiveGuid(string archiveGuid, object exportFormat, string runScriptData);

    /// <summary>
    /// Generates from content and a file name sent with the call instead of from a stored template
    /// id or archive GUID.
    /// </summary>
    [OperationContract]
    TableResult Reports_GenerateInternalServerReportFromFile(object content, string contentFileName, object exportFormat, string runScriptData);
}
