/*
 * Wraps four stored procedures on a session's async tasks: create a task, mark it as processing,
 * mark it as cancelled, and read a server report's stored file. Each wrapper writes a SQL Server
 * exec text and a PostgreSQL call text that use the same :name: placeholders. It fills one
 * QueryParameters set whose keys match those placeholders and hands all three to db. Commands go
 * through db.ExecuteCommand, while the read returns the caller's iterator applied to
 * db.CreateQuery, so the caller decides how its rows are read.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the async tasks that a client session starts and steers (ServerAutomation/InternalAsyncTasksSystem):
    /// a new task is the session user's, pending; the batch of the external service that runs it; its cancel; the file
    /// of a server report (Database/sessionasynctasks.sql).
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// reportId and reportExportFormat are nullable, so a task that is not a report can pass
        /// null for both; category goes as Int16.
        /// </summary>
        public static long AT_CreateAsyncTask(this DbSession db, short category, string info, int? reportId, short? reportExportFormat,
            DateTime startDateTime)
        {
            const string MSSQL = "exec dbo.prCreateAsyncTask @p_inCategory = :pCategory:, @p_stInfo = :pInfo:, @p_inReportId = :pReportId:, @p_inReportExportFormat = :pFormat:, @p_dtStart = :pStart:, @p_biIdTask = :pTaskId: out";
            // The PostgreSQL call names p_biIdTask like any input; only the QueryParameters entry
            // below marks it as output.
            const string PGSQL = "exec dt_asynctasks.prCreateAsyncTask(p_inCategory => :pCategory:, p_stInfo => :pInfo:, p_inReportId => :pReportId:, p_inReportExportFormat => :pFormat:, p_dtStart => :pStart:, p_biIdTask => :pTaskId:);";
            // pTaskId is given no value; its Output direction is what lets the procedure write the
            // new id back.
            var parameters = new QueryParameters
            {
                { "pCategory", DbType.Int16, category },
                { "pInfo", DbType.String, info },
                { "pReportId", DbType.Int32, reportId },
                { "pFormat", DbType.Int16, reportExportFormat },
                { "pStart", DbType.DateTime2, startDateTime },
                { "pTaskId", ParameterDirection.Output, DbType.Int64 }
            };
            // The key given to GetOutputParameter must match the output entry above.
            return db.ExecuteCommand(nameof(AT_CreateAsyncTask), MSSQL, PGSQL, parameters).GetOutputParameter<long>("pTaskId");
        }

        public static void AT_MarkAsyncTaskAsProcessing(this DbSession db, long taskId, string externalServiceId, int externalServiceType,
            DateTime modifiedDateTime)
        {
            const string MSSQL = "exec dbo.prMarkAsyncTaskAsProcessing @p_biIdTask = :pTaskId:, @p_stExternalServiceId = :pExternalServiceId:, @p_inExternalServiceType = :pType:, @p_dtModified = :pModified:";
            const string PGSQL = "exec dt_asynctasks.prMarkAsyncTaskAsProcessing(p_biIdTask => :pTaskId:, p_stExternalServiceId => :pExternalServiceId:, p_inExternalServiceType => :pType:, p_dtModified => :pModified:);";
            // externalServiceType is cast to short for the Int16 parameter. In the default
            // unchecked context 40000 becomes -25536, so values outside the Int16 range are not
            // sent as given.
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pExternalServiceId", DbType.String, externalServiceId },
                { "pType", DbType.Int16, (short)externalServiceType },
                { "pModified", DbType.DateTime2, modifiedDateTime }
            };
            db.ExecuteCommand(nameof(AT_MarkAsyncTaskAsProcessing), MSSQL, PGSQL, parameters);
        }

        public static void AT_MarkAsyncTaskAsCancelled(this DbSession db, long taskId, DateTime finishDateTime)
        {
            // The cancel stores only a finish time; no modified time is passed, unlike the
            // processing mark.
            const string MSSQL = "exec dbo.prMarkAsyncTaskAsCancelled @p_biIdTask = :pTaskId:, @p_dtFinish = :pFinish:";
            const string PGSQL = "exec dt_asynctasks.prMarkAsyncTaskAsCancelled(p_biIdTask => :pTaskId:, p_dtFinish => :pFinish:);";
            var parameters = new QueryParameters
            {
                { "pTaskId", DbType.Int64, taskId },
                { "pFinish", DbType.DateTime2, finishDateTime }
            };
            db.ExecuteCommand(nameof(AT_MarkAsyncTaskAsCancelled), MSSQL, PGSQL, parameters);
        }

        public static T AT_GetServerReportAsyncTaskResult<T>(this DbSession db, long taskId,
            Func<IDbQuery<DtoAT_GetServerReportAsyncTaskResult>, T> iterator)
        {
            const string MSSQL = "exec dbo.prGetServerReportAsyncTaskResult @p_biIdTask = :pTaskId:";
            const string PGSQL = "exec dt_asynctasks.prGetServerReportAsyncTaskResult(p_biIdTask => :pTaskId:, cr => :pCr:);";
            var parameters = new QueryParameters { { "pTaskId", DbType.Int64, taskId } };
            // The query is only built here. It runs when the iterator executes it, for example
            // ServiceComponentBase.MethodResult, which reads every row into a TableResult.
            return iterator(db.CreateQuery<DtoAT_GetServerReportAsyncTaskResult>(nameof(AT_GetServerReportAsyncTaskResult), MSSQL, PGSQL, parameters));
        }
    }
}
