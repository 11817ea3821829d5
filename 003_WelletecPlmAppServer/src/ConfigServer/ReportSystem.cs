/*
 * Exposes the report contract by forwarding each supported call to a DbLoodsmanSession wrapper on
 * the client's database session. The base class resolves that session on first use of db and keeps
 * it for this instance. Calls that return tables pass MethodResult as the executor: the wrapper
 * builds the query, and MethodResult reads every row into a TableResult, packing strings as
 * Unicode when the client session asked for it. Write calls return whatever the wrapper returns,
 * such as a new id, or nothing. The unsupported calls hand their own name to
 * Error.ThrowMethodNotSupported and never touch db.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using TableResult = Welletec.Plm.AppServer.Contracts.TableResult;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The configuration of reports: folders, reports with their templates (UpdateReportEx2), report
   /// templates and the parameters of a report. The older report calls (procedures and their code,
   /// grants, SQL scripts, UpdateReportEx) are not supported.
   /// </summary>
   internal class ReportSystem : ServiceComponentBase, IReportContract
   {
      /// <summary>
      /// Only the session provider reaches the base, so the base's other constructor gets a null
      /// IHttpContextAccessor. ClientSession then comes from ServiceOperationContext.Current and
      /// never from request features. A null provider makes the base throw ArgumentNullException.
      /// </summary>
      public ReportSystem(DbSessionProvider dbSessionProvider)
         : base(dbSessionProvider)
      {
      }

      /// <inheritdoc/>
      public TableResult GetReportsAndFolders(int inId) =>
         DbLoodsmanSession.CVI_GetReportsAndFolders<TableResult>(db, inId, MethodResult);

      /// <inheritdoc/>
      public TableResult GetParameterList(int inIdReport) =>
         DbLoodsmanSession.CVI_GetRepParam<TableResult>(db, inIdReport, MethodResult);

      /// <inheritdoc/>
      public object NewFolder(string stFolderName, int inIdParent) =>
         DbLoodsmanSession.CVI_NewRepFolder(db, stFolderName, inIdParent);

      /// <inheritdoc/>
      public void RenameFolder(int inId, string stFolderName) =>
         DbLoodsmanSession.CVI_RenameRepFolder(db, inId, stFolderName);

      /// <inheritdoc/>
      public void DeleteFolder(int inId) =>
         DbLoodsmanSession.CVI_DeleteRepFolder(db, inId);

      /// <inheritdoc/>
      public int UpdateReportEx2(int id, int folderId, string name, string description, int objectType, int reportType,
         string reportProcName, string templName, string templFile, string templPath, string templType,
         string templDescription, string scriptGuid, string archiveGuid) =>
         DbLoodsmanSession.CVI_UpdateReportEx2(db, id, folderId, name, description, objectType, reportType, reportProcName,
            templName, templFile, templPath, templType, templDescription, scriptGuid, archiveGuid);

      /// <inheritdoc/>
      public void DeleteReport(int rep_id) =>
         DbLoodsmanSession.CVI_DeleteReport(db, rep_id);

      /// <inheritdoc/>
      public TableResult GetReportTemplatesInfo(int reportTemplateId) =>
         DbLoodsmanSession.CVI_GetReportTemplatesInfo<TableResult>(db, reportTemplateId, MethodResult);

      /// <inheritdoc/>
      public int CreateReportTemplate(string name, string type, string fileName, string filePath, string archiveGuid, string description) =>
         DbLoodsmanSession.CVI_CreateReportTemplate(db, name, type, fileName, filePath, archiveGuid, description);

      /// <inheritdoc/>
      public void UpdateReportTemplate(int id, string name, string type, string fileName, string filePath, string archiveGuid, string description) =>
         DbLoodsmanSession.CVI_UpdateReportTemplate(db, id, name, type, fileName, filePath, archiveGuid, description);

      /// <inheritdoc/>
      public void DeleteReportTemplate(int id) =>
         DbLoodsmanSession.CVI_DeleteReportTemplate(db, id);

      /// <inheritdoc/>
      public object CreateParameter(int inIdReport, string stParamName, string stParamHint, int inTypeParam, string stDefaultValue,
         string stMinValue, string stMaxValue, int inTypeControls, string stValueList) =>
         DbLoodsmanSession.CVI_NewRepParam(db, inIdReport, stParamName, stParamHint, inTypeParam, stDefaultValue, stMinValue, stMaxValue,
            inTypeControls, stValueList);

      /// <inheritdoc/>
      public void SetParameter(int inIdReport, int inId, string stParamName, string stParamHint, int inTypeParam, string stDefaultValue,
         string stMinValue, string stMaxValue, int inTypeControls, string stValueList) =>
         DbLoodsmanSession.CVI_UpdateRepParam(db, inIdReport, inId, stParamName, stParamHint, inTypeParam, stDefaultValue, stMinValue,
            stMaxValue, inTypeControls, stValueList);

      /// <inheritdoc/>
      public void DeleteParameter(int inIdReport, int inId) =>
         DbLoodsmanSession.CVI_DeleteRepParam(db, inIdReport, inId);

      /// <inheritdoc/>
      public void SetParameterRange(int inIdReport, int inId, int inPosition) =>
         DbLoodsmanSession.CVI_SetRepParamRange(db, inIdReport, inId, inPosition);

      /// <summary>
      /// Script is not read, and the name passed is a string literal rather than nameof, so
      /// renaming this member does not change the text handed over.
      /// </summary>
      public object ExecSQLScript(string Script) => Error.ThrowMethodNotSupported("ExecSQLScript");


      /// <summary>
      /// Neither stProcName nor inDbCode is read, and no procedure code is fetched from db.
      /// </summary>
      public TableResult GetProcCode(string stProcName, int inDbCode) => Error.ThrowMethodNotSupported("GetProcCode");

      /// <summary>
      /// The reads of a report that do reach the database are GetReportsAndFolders and
      /// GetParameterList.
      /// </summary>
      public TableResult GetReportProperties(int inIdReport) => Error.ThrowMethodNotSupported("GetReportProperties");


      /// <summary>
      /// No list of report procedures is built, and db is not touched.
      /// </summary>
      public TableResult GetRepProcList() => Error.ThrowMethodNotSupported("GetRepProcList");

      /// <summary>
      /// stProcName is not read, and no grant reaches the database.
      /// </summary>
      public object SetGrantOnReport(string stProcName) => Error.ThrowMethodNotSupported("SetGrantOnReport");

      /// <summary>
      /// Neither ProcName, inDbCode nor Script reaches the database.
      /// </summary>
      public object SetSQLCode(string ProcName, int inDbCode, string Script) => Error.ThrowMethodNotSupported("SetSQLCode");

      /// <summary>
      /// id is never passed on, so the caller's ref variable keeps the value it had.
      /// UpdateReportEx2 is the member that saves a report together with its template.
      /// </summary>
      public object UpdateReportEx(int rep_id, int inIdFolder, string stReportName, string stReportHint, int inUsed, int inTypeReport,
         string stProcName, string stFileName, ref object id) => Error.ThrowMethodNotSupported("UpdateReportEx");
   }
}
