/*
 * Builds the SQL Server and PostgreSQL calls that keep the report catalogue: folders, reports with
 * their templates, standalone templates, the ordered parameters of each report, favourites, and
 * running a report. Writes go straight through ExecuteCommand, and the four methods that return an
 * int read it from the pResult output once the command returns. Reads hand a query to the caller's
 * executor and return its result. A report is placed by folderId, and a parameter is always
 * addressed by its report id together with its own id. No value is coalesced, so null strings
 * reach the procedures as null.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the report systems (MainSystem and ConfigServer ReportSystem): folders, reports, report
    /// templates, report parameters, favourites and running a report, on the catalogue that
    /// CVI_GetReportsAndFolders and CVI_GetReportTemplatesInfo read.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// A new report folder under the parent (0 for the root); its id.
        /// </summary>
        public static int CVI_NewRepFolder(this DbSession db, string name, int idParent)
        {
            const string MSSQL = "exec dbo.prNewFolder @p_name = :name:, @p_idParent = :idParent:, @p_result = :pResult: out";
            const string PGSQL = "exec md_reports.prNewFolder(p_name => :name:, p_idParent => :idParent:, p_result => :pResult:);";
            // name is sent as given, with no check here for clashes with other folders under the
            // same parent. The new id is read from pResult after the command returns.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "idParent", DbType.Int32, idParent },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_NewRepFolder), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CVI_RenameRepFolder(this DbSession db, int id, string name)
        {
            const string MSSQL = "exec dbo.prRenameFolder @p_id = :id:, @p_name = :name:";
            const string PGSQL = "exec md_reports.prRenameFolder(p_id => :id:, p_name => :name:);";
            // Only id and name are sent, and no parent id goes with them, so this call is not the
            // way to move a folder.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name }
            };
            db.ExecuteCommand(nameof(CVI_RenameRepFolder), MSSQL, PGSQL, parameters);
        }

        public static void CVI_DeleteRepFolder(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDeleteFolder @p_id = :id:";
            const string PGSQL = "exec md_reports.prDeleteFolder(p_id => :id:);";
            // Sends only the folder id. What the procedure does with the folder's reports or
            // subfolders is not decided by this wrapper.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CVI_DeleteRepFolder), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Adds (id -1) or changes a report with its template; the report's id.
        /// </summary>
        public static int CVI_UpdateReportEx2(this DbSession db, int id, int folderId, string name, string description, int objectType, int reportType, string procName, string templName, string templFile, string templPath, string templType, string templDescription, string scriptGuid, string archiveGuid)
        {
            const string MSSQL = "exec dbo.prUpdateReportEx2 @p_id = :id:, @p_folderId = :folderId:, @p_name = :name:, @p_description = :description:, @p_objectType = :objectType:, @p_reportType = :reportType:, @p_procName = :procName:, @p_templName = :templName:, @p_templFile = :templFile:, @p_templPath = :templPath:, @p_templType = :templType:, @p_templDescription = :templDescription:, @p_scriptGuid = :scriptGuid:, @p_archiveGuid = :archiveGuid:, @p_result = :pResult: out";
            const string PGSQL = "exec md_reports.prUpdateReportEx2(p_id => :id:, p_folderId => :folderId:, p_name => :name:, p_description => :description:, p_objectType => :objectType:, p_reportType => :reportType:, p_procName => :procName:, p_templName => :templName:, p_templFile => :templFile:, p_templPath => :templPath:, p_templType => :templType:, p_templDescription => :templDescription:, p_scriptGuid => :scriptGuid:, p_archiveGuid => :archiveGuid:, p_result => :pResult:);";
            // The report is placed by folderId. objectType and reportType are plain Int32 values.
            // The five templ values carry the report's template in the same call, apart from the
            // separate template methods below. scriptGuid and archiveGuid are strings, not Guid
            // values, so their text form is up to the caller. For example, id -1 with folderId 3
            // adds a report to folder 3 and returns its new id from pResult.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "folderId", DbType.Int32, folderId },
                { "name", DbType.String, name },
                { "description", DbType.String, description },
                { "objectType", DbType.Int32, objectType },
                { "reportType", DbType.Int32, reportType },
                { "procName", DbType.String, procName },
                { "templName", DbType.String, templName },
                { "templFile", DbType.String, templFile },
                { "templPath", DbType.String, templPath },
                { "templType", DbType.String, templType },
                { "templDescription", DbType.String, templDescription },
                { "scriptGuid", DbType.String, scriptGuid },
                { "archiveGuid", DbType.String, archiveGuid },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_UpdateReportEx2), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CVI_DeleteReport(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDeleteReport @p_id = :id:";
            const string PGSQL = "exec md_reports.prDeleteReport(p_id => :id:);";
            // Sends only the report id; the report's parameters are not named in this call.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CVI_DeleteReport), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Marks a report as a favourite (1) or not (0).
        /// </summary>
        public static void SetFavReport(this DbSession db, int id, short isFavorite)
        {
            const string MSSQL = "exec dbo.prSetFavReport @p_id = :id:, @p_isFavorite = :isFavorite:";
            const string PGSQL = "exec md_reports.prSetFavReport(p_id => :id:, p_isFavorite => :isFavorite:);";
            // isFavorite is a short sent as Int16 and is not restricted to 0 or 1 here. Unlike the
            // bool flags of the org-structure wrappers, which are turned into 1 or 0 on the way,
            // this value is passed exactly as the caller gives it.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "isFavorite", DbType.Int16, isFavorite }
            };
            db.ExecuteCommand(nameof(SetFavReport), MSSQL, PGSQL, parameters);
        }

        public static int CVI_CreateReportTemplate(this DbSession db, string name, string type, string fileName, string filePath, string archiveGuid, string description)
        {
            const string MSSQL = "exec dbo.prCreateReportTemplate @p_name = :name:, @p_type = :type:, @p_fileName = :fileName:, @p_filePath = :filePath:, @p_archiveGuid = :archiveGuid:, @p_description = :description:, @p_result = :pResult: out";
            const string PGSQL = "exec md_reports.prCreateReportTemplate(p_name => :name:, p_type => :type:, p_fileName => :fileName:, p_filePath => :filePath:, p_archiveGuid => :archiveGuid:, p_description => :description:, p_result => :pResult:);";
            // Creates a template apart from any report. pResult holds its id, which
            // CVI_UpdateReportTemplate, CVI_DeleteReportTemplate and GetInfoAboutTemplate take.
            // type is text here, while a report takes objectType and reportType as numbers.
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.String, type },
                { "fileName", DbType.String, fileName },
                { "filePath", DbType.String, filePath },
                { "archiveGuid", DbType.String, archiveGuid },
                { "description", DbType.String, description },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_CreateReportTemplate), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CVI_UpdateReportTemplate(this DbSession db, int id, string name, string type, string fileName, string filePath, string archiveGuid, string description)
        {
            const string MSSQL = "exec dbo.prUpdateReportTemplate @p_id = :id:, @p_name = :name:, @p_type = :type:, @p_fileName = :fileName:, @p_filePath = :filePath:, @p_archiveGuid = :archiveGuid:, @p_description = :description:";
            const string PGSQL = "exec md_reports.prUpdateReportTemplate(p_id => :id:, p_name => :name:, p_type => :type:, p_fileName => :fileName:, p_filePath => :filePath:, p_archiveGuid => :archiveGuid:, p_description => :description:);";
            // All six fields go with every call, each as given, including null, so there is no way
            // to send just one of them.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "type", DbType.String, type },
                { "fileName", DbType.String, fileName },
                { "filePath", DbType.String, filePath },
                { "archiveGuid", DbType.String, archiveGuid },
                { "description", DbType.String, description }
            };
            db.ExecuteCommand(nameof(CVI_UpdateReportTemplate), MSSQL, PGSQL, parameters);
        }

        public static void CVI_DeleteReportTemplate(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDeleteReportTemplate @p_id = :id:";
            const string PGSQL = "exec md_reports.prDeleteReportTemplate(p_id => :id:);";
            // Deletes by template id. GetInfoAboutTemplate with mode 1 lists the reports that use
            // a template, which a caller can read before this call.
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CVI_DeleteReportTemplate), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Mode 1: the reports (_ID_REPORT) using the template.
        /// </summary>
        public static T GetInfoAboutTemplate<T>(this DbSession db, int idTemplate, int mode, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetInfoAboutTemplate @p_idTemplate = :idTemplate:, @p_mode = :mode:";
            const string PGSQL = "exec md_reports.prGetInfoAboutTemplate(p_idTemplate => :idTemplate:, p_mode => :mode:, cr => :pCr:);";
            // mode is sent as a plain Int32 with no check. The executor gets an untyped query.
            var parameters = new QueryParameters
            {
                { "idTemplate", DbType.Int32, idTemplate },
                { "mode", DbType.Int32, mode }
            };
            return executor(db.CreateQuery(nameof(GetInfoAboutTemplate), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The parameters of a report in their order.
        /// </summary>
        public static T CVI_GetRepParam<T>(this DbSession db, int idReport, Func<IDbQuery<DtoCVI_GetRepParam>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetParameterList @p_idReport = :idReport:";
            const string PGSQL = "exec md_reports.prGetParameterList(p_idReport => :idReport:, cr => :pCr:);";
            // The executor receives IDbQuery<DtoCVI_GetRepParam>. The order it gives is the one
            // that CVI_NewRepParam appends to and CVI_SetRepParamRange changes.
            var parameters = new QueryParameters
            {
                { "idReport", DbType.Int32, idReport }
            };
            return executor(db.CreateQuery<DtoCVI_GetRepParam>(nameof(CVI_GetRepParam), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// A new parameter, last of the report's; its id.
        /// </summary>
        public static int CVI_NewRepParam(this DbSession db, int idReport, string name, string hint, int type, string defaultValue, string minValue, string maxValue, int typeControls, string valueList)
        {
            const string MSSQL = "exec dbo.prCreateParameter @p_idReport = :idReport:, @p_name = :name:, @p_hint = :hint:, @p_type = :type:, @p_defaultValue = :defaultValue:, @p_minValue = :minValue:, @p_maxValue = :maxValue:, @p_typeControls = :typeControls:, @p_valueList = :valueList:, @p_result = :pResult: out";
            const string PGSQL = "exec md_reports.prCreateParameter(p_idReport => :idReport:, p_name => :name:, p_hint => :hint:, p_type => :type:, p_defaultValue => :defaultValue:, p_minValue => :minValue:, p_maxValue => :maxValue:, p_typeControls => :typeControls:, p_valueList => :valueList:, p_result => :pResult:);";
            // type and typeControls are plain Int32 values. defaultValue, minValue, maxValue and
            // valueList are always sent as text, whatever the type, so a numeric bound such as 10
            // goes as "10". The new parameter's id comes from pResult.
            var parameters = new QueryParameters
            {
                { "idReport", DbType.Int32, idReport },
                { "name", DbType.String, name },
                { "hint", DbType.String, hint },
                { "type", DbType.Int32, type },
                { "defaultValue", DbType.String, defaultValue },
                { "minValue", DbType.String, minValue },
                { "maxValue", DbType.String, maxValue },
                { "typeControls", DbType.Int32, typeControls },
                { "valueList", DbType.String, valueList },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(CVI_NewRepParam), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void CVI_UpdateRepParam(this DbSession db, int idReport, int id, string name, string hint, int type, string defaultValue, string minValue, string maxValue, int typeControls, string valueList)
        {
            const string MSSQL = "exec dbo.prSetParameter @p_idReport = :idReport:, @p_id = :id:, @p_name = :name:, @p_hint = :hint:, @p_type = :type:, @p_defaultValue = :defaultValue:, @p_minValue = :minValue:, @p_maxValue = :maxValue:, @p_typeControls = :typeControls:, @p_valueList = :valueList:";
            const string PGSQL = "exec md_reports.prSetParameter(p_idReport => :idReport:, p_id => :id:, p_name => :name:, p_hint => :hint:, p_type => :type:, p_defaultValue => :defaultValue:, p_minValue => :minValue:, p_maxValue => :maxValue:, p_typeControls => :typeControls:, p_valueList => :valueList:);";
            // Sends the same fields as CVI_NewRepParam, with the parameter addressed by idReport
            // and id together, and returns nothing. The position is not among the values;
            // CVI_SetRepParamRange sends it.
            var parameters = new QueryParameters
            {
                { "idReport", DbType.Int32, idReport },
                { "id", DbType.Int32, id },
                { "name", DbType.String, name },
                { "hint", DbType.String, hint },
                { "type", DbType.Int32, type },
                { "defaultValue", DbType.String, defaultValue },
                { "minValue", DbType.String, minValue },
                { "maxValue", DbType.String, maxValue },
                { "typeControls", DbType.Int32, typeControls },
                { "valueList", DbType.String, valueList }
            };
            db.ExecuteCommand(nameof(CVI_UpdateRepParam), MSSQL, PGSQL, parameters);
        }

        public static void CVI_DeleteRepParam(this DbSession db, int idReport, int id)
        {
            const string MSSQL = "exec dbo.prDeleteParameter @p_idReport = :idReport:, @p_id = :id:";
            const string PGSQL = "exec md_reports.prDeleteParameter(p_idReport => :idReport:, p_id => :id:);";
            // Needs both the report id and the parameter id, as the other parameter changes do.
            var parameters = new QueryParameters
            {
                { "idReport", DbType.Int32, idReport },
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CVI_DeleteRepParam), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Puts the parameter at the position (from 1).
        /// </summary>
        public static void CVI_SetRepParamRange(this DbSession db, int idReport, int id, int position)
        {
            const string MSSQL = "exec dbo.prSetParameterRange @p_idReport = :idReport:, @p_id = :id:, @p_position = :position:";
            const string PGSQL = "exec md_reports.prSetParameterRange(p_idReport => :idReport:, p_id => :id:, p_position => :position:);";
            // Positions count from 1. For a report with parameters A, B and C, sending C's id with
            // position 1 asks for C to be first. The wrapper does not check that position lies
            // between 1 and the number of parameters.
            var parameters = new QueryParameters
            {
                { "idReport", DbType.Int32, idReport },
                { "id", DbType.Int32, id },
                { "position", DbType.Int32, position }
            };
            db.ExecuteCommand(nameof(CVI_SetRepParamRange), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Runs the report (by id or full name): the rows of its procedure for the objects ("id1;id2;...") and parameters.
        /// </summary>
        public static T GetReport<T>(this DbSession db, string reportName, string objectList, string reportParams, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetReport @p_reportName = :reportName:, @p_objectList = :objectList:, @p_params = :reportParams:";
            const string PGSQL = "exec md_reports.prGetReport(p_reportName => :reportName:, p_objectList => :objectList:, p_params => :reportParams:, cr => :pCr:);";
            // reportName is text, so it can hold either an id such as "25" or a full name.
            // objectList joins object ids with ';', for example "12;40;7" for three objects.
            // reportParams goes as one string in whatever form the procedure reads. None of the
            // three is coalesced, so null is sent as null.
            var parameters = new QueryParameters
            {
                { "reportName", DbType.String, reportName },
                { "objectList", DbType.String, objectList },
                { "reportParams", DbType.String, reportParams }
            };
            // GetReport only builds the query. The executor decides how it runs and how its rows
            // are read.
            return executor(db.CreateQuery(nameof(GetReport), MSSQL, PGSQL, parameters));
        }
    }
}
