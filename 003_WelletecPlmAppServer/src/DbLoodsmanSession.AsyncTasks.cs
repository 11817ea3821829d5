/*
 * Wraps the stored procedures that list and update asynchronous tasks, plus two reads of the
 * report catalogue. Every wrapper has one SQL Server text and one PostgreSQL text sharing :name:
 * placeholders, and one QueryParameters set keyed by those names, so renaming a key means renaming
 * it in both texts. List and catalogue reads return the caller's iterator applied to
 * db.CreateQuery, leaving the caller to choose how rows are read. The Mark, Save, Finish and
 * Delete wrappers run db.ExecuteCommand and read nothing back. None of the wrappers checks a
 * task's state itself.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the asynchronous tasks (server reports, background conversions) and of the report
    /// catalogue, as Utils/DatabaseConnectionService calls them. A task id, a state of -1 and a null
    /// external service id select every task. Times go as DateTime2, a timestamp without time zone
    /// on PostgreSQL.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// taskState goes as Int32 and forAllUsers as Boolean; the other filters are sent as given.
        /// </summary>
        public static T AT_GetServerReportAsyncTasks<T>(this DbSession db, long taskId, int taskState, string externalServiceId,
            bool forAllUsers, Func<IDbQuery<DtoAT_GetServerReportAsyncTasks>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetServerReportAsyncTasks @p_biIdTask = :pTaskId:, @p_inState = :pState:, @p_stExternalServiceId = :pExternalServiceId:, @p_biForAllUsers = :pForAllUsers:";
            const string PGSQL = "exec dt_asynctasks.prGetServerReportAsyncTasks(p_biIdTask => :pTaskId:, p_inState => :pState:, p_stExternalServiceId => :pExternalServiceId:, p_biForAllUsers => :pForAllUsers:, cr => :pCr:);";
            // Every filter is always sent, even when it holds the value that selects every task.
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pState", DbType.Int32, taskState },
                { "pExternalServiceId", DbType.String, externalServiceId },
                { "pForAllUsers", DbType.Boolean, forAllUsers }
            };
            // The wrapper filters nothing in C#; each filter is left to the procedure.
            return iterator(db.CreateQuery<DtoAT_GetServerReportAsyncTasks>(nameof(AT_GetServerReportAsyncTasks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Unlike the report task list, this list also takes a start and a finish time, both
        /// nullable and sent as DateTime2.
        /// </summary>
        public static T AT_GetBackgroundConversionAsyncTasks<T>(this DbSession db, long taskId, int taskState, string externalServiceId,
            DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers, Func<IDbQuery<DtoAT_GetBackgroundConversionAsyncTasks>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetBackgroundConversionAsyncTasks @p_biIdTask = :pTaskId:, @p_inState = :pState:, @p_stExternalServiceId = :pExternalServiceId:, @p_dtStart = :pStart:, @p_dtFinish = :pFinish:, @p_biForAllUsers = :pForAllUsers:";
            const string PGSQL = "exec dt_asynctasks.prGetBackgroundConversionAsyncTasks(p_biIdTask => :pTaskId:, p_inState => :pState:, p_stExternalServiceId => :pExternalServiceId:, p_dtStart => :pStart:, p_dtFinish => :pFinish:, p_biForAllUsers => :pForAllUsers:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pState", DbType.Int32, taskState },
                { "pExternalServiceId", DbType.String, externalServiceId },
                { "pStart", DbType.DateTime2, startDateTime },
                { "pFinish", DbType.DateTime2, finishDateTime },
                { "pForAllUsers", DbType.Boolean, forAllUsers }
            };
            return iterator(db.CreateQuery<DtoAT_GetBackgroundConversionAsyncTasks>(nameof(AT_GetBackgroundConversionAsyncTasks), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// The result string is stored with the modified time; no finish time is passed at this
        /// step.
        /// </summary>
        public static void AT_MarkAsyncTaskAsFinalizing(this DbSession db, long taskId, string result, DateTime modifiedDateTime)
        {
            const string MSSQL = "exec dbo.prMarkAsyncTaskAsFinalizing @p_biIdTask = :pTaskId:, @p_stResult = :pResult:, @p_dtModified = :pModified:";
            const string PGSQL = "exec dt_asynctasks.prMarkAsyncTaskAsFinalizing(p_biIdTask => :pTaskId:, p_stResult => :pResult:, p_dtModified => :pModified:);";
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pResult", DbType.String, result },
                { "pModified", DbType.DateTime2, modifiedDateTime }
            };
            db.ExecuteCommand(nameof(AT_MarkAsyncTaskAsFinalizing), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// reportFileSize is its own parameter and is not taken from reportFileContent.Length, so
        /// nothing here compares the two. A 2048-byte array is stored with whatever size the caller
        /// passes.
        /// </summary>
        public static void AT_SaveServerReportAsyncTaskResult(this DbSession db, long taskId, byte[] reportFileContent, long reportFileSize,
            string reportFileName, DateTime finishDateTime)
        {
            const string MSSQL = "exec dbo.prSaveServerReportAsyncTaskResult @p_biIdTask = :pTaskId:, @p_imContent = :pContent:, @p_biSize = :pSize:, @p_stFileName = :pFileName:, @p_dtFinish = :pFinish:";
            const string PGSQL = "exec dt_asynctasks.prSaveServerReportAsyncTaskResult(p_biIdTask => :pTaskId:, p_imContent => :pContent:, p_biSize => :pSize:, p_stFileName => :pFileName:, p_dtFinish => :pFinish:);";
            // The file bytes go as Binary in the same command as the file's name and size, so one
            // call stores all three.
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pContent", DbType.Binary, reportFileContent },
                { "pSize", DbType.Int64, reportFileSize },
                { "pFileName", DbType.String, reportFileName },
                { "pFinish", DbType.DateTime2, finishDateTime }
            };
            db.ExecuteCommand(nameof(AT_SaveServerReportAsyncTaskResult), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// A conversion task is finished with only its id and finish time; unlike a report task, no
        /// file is saved.
        /// </summary>
        public static void AT_FinishBackgroundConversionAsyncTask(this DbSession db, long taskId, DateTime finishDateTime)
        {
            const string MSSQL = "exec dbo.prFinishBackgroundConversionAsyncTask @p_biIdTask = :pTaskId:, @p_dtFinish = :pFinish:";
            const string PGSQL = "exec dt_asynctasks.prFinishBackgroundConversionAsyncTask(p_biIdTask => :pTaskId:, p_dtFinish => :pFinish:);";
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pFinish", DbType.DateTime2, finishDateTime }
            };
            db.ExecuteCommand(nameof(AT_FinishBackgroundConversionAsyncTask), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// errorCode and errorMessage both go as String parameters alongside the finish time.
        /// </summary>
        public static void AT_MarkAsyncTaskAsFailed(this DbSession db, long taskId, string errorCode, string errorMessage, DateTime finishDateTime)
        {
            const string MSSQL = "exec dbo.prMarkAsyncTaskAsFailed @p_biIdTask = :pTaskId:, @p_stErrorCode = :pErrorCode:, @p_stErrorMessage = :pErrorMessage:, @p_dtFinish = :pFinish:";
            const string PGSQL = "exec dt_asynctasks.prMarkAsyncTaskAsFailed(p_biIdTask => :pTaskId:, p_stErrorCode => :pErrorCode:, p_stErrorMessage => :pErrorMessage:, p_dtFinish => :pFinish:);";
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pErrorCode", DbType.String, errorCode },
                { "pErrorMessage", DbType.String, errorMessage },
                { "pFinish", DbType.DateTime2, finishDateTime }
            };
            db.ExecuteCommand(nameof(AT_MarkAsyncTaskAsFailed), MSSQL, PGSQL, parameters);
        }

        public static void AT_DeleteAsyncTask(this DbSession db, long taskId)
        {
            // Only the task id is passed; no time is stored.
            const string MSSQL = "exec dbo.prDeleteAsyncTask @p_biIdTask = :pTaskId:";
            const string PGSQL = "exec dt_asynctasks.prDeleteAsyncTask(p_biIdTask => :pTaskId:);";
            var parameters = new QueryParameters { { "pTaskId", DbType.Int64, taskId } };
            db.ExecuteCommand(nameof(AT_DeleteAsyncTask), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The report folders and reports under objectId; -1 gives the whole catalogue.
        /// </summary>
        public static T CVI_GetReportsAndFolders<T>(this DbSession db, int objectId, Func<IDbQuery<DtoCVI_GetReportsAndFolders>, T> iterator)
        {
            // The report catalogue procedures sit in the md_reports schema on PostgreSQL rather
            // than in dt_asynctasks.
            const string MSSQL = "exec dbo.prGetReportsAndFolders @p_inIdObject = :pObjectId:";
            const string PGSQL = "exec md_reports.prGetReportsAndFolders(p_inIdObject => :pObjectId:, cr => :pCr:);";
            var parameters = new QueryParameters { { "pObjectId", DbType.Int32, objectId } };
            // ReportSystem.GetReportsAndFolders passes MethodResult as the iterator, so the client
            // gets every row as a TableResult.
            return iterator(db.CreateQuery<DtoCVI_GetReportsAndFolders>(nameof(CVI_GetReportsAndFolders), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// One report template, or every template for -1.
        /// </summary>
        public static T CVI_GetReportTemplatesInfo<T>(this DbSession db, int reportTemplateId, Func<IDbQuery<DtoCVI_GetReportTemplatesInfo>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetReportTemplatesInfo @p_inIdReportTemplate = :pReportTemplateId:";
            const string PGSQL = "exec md_reports.prGetReportTemplatesInfo(p_inIdReportTemplate => :pReportTemplateId:, cr => :pCr:);";
            var parameters = new QueryParameters { { "pReportTemplateId", DbType.Int32, reportTemplateId } };
            // ReportSystem.GetReportTemplatesInfo hands its id through unchanged, so -1 from a
            // client reaches the procedure as -1.
            return iterator(db.CreateQuery<DtoCVI_GetReportTemplatesInfo>(nameof(CVI_GetReportTemplatesInfo), MSSQL, PGSQL, parameters));
        }
    }
}
