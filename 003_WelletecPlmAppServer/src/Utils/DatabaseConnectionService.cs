/*
 * Holds connection credentials for each configured database and runs async-task and report
 * operations against those databases by name. The constructor pairs each database in the common
 * configuration's list with its server's authentication data and keys the pair by database name;
 * nothing else in the class writes to that dictionary. Each public data method opens a new
 * DbSession through ConnectToDatabase, calls one DbLoodsmanSession routine, and disposes the
 * session when its using block ends. ConnectToDatabase first resolves the name through
 * CanConnectToDatabaseInternal and throws if the name is unknown or the session does not open.
 * Read methods pass an iterator that turns reader rows into DAO lists, with defaults for DBNull
 * columns.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using AppServer.Configuration;
using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.DbAccess;
using CSharpFunctionalExtensions;
using Result = CSharpFunctionalExtensions.Result;

namespace Welletec.Plm.AppServer.Utils
{
    /// <summary>
    /// Every operation takes the database name as its first argument, so one instance serves all
    /// configured databases and keeps no session between calls.
    /// </summary>
    internal sealed class DatabaseConnectionService : IDatabaseConnectionService
    {
        /// <summary>
        /// Keyed by database name with the default string comparer, which is ordinal and
        /// case-sensitive, so "Main" and "main" would be different keys.
        /// </summary>
        private readonly ConcurrentDictionary<string, DatabaseConnectionCredentials>
            _databaseConnectionsCredentials = new();

        /// <summary>
        /// Both configurations are read only here; later changes to them do not reach this
        /// instance.
        /// </summary>
        public DatabaseConnectionService(
            LoodsmanCommonConfiguration loodsmanCommonIni,
            PasswdIniConfiguration passwdIniConfiguration)
        {
            ArgumentNullException.ThrowIfNull(loodsmanCommonIni);
            ArgumentNullException.ThrowIfNull(passwdIniConfiguration);

            // Auth data is looked up by the server name of each database, so several databases on
            // one server receive the same server credentials.
            foreach (var commonBase in loodsmanCommonIni.GetDbList())
            {
                var serverAuthData = passwdIniConfiguration.GetServerAuthData(commonBase.ServerName);
                var databaseConnectionCredentials = new DatabaseConnectionCredentials(commonBase, serverAuthData);
                // TryAdd keeps the first entry for a repeated database name: if the list has
                // "Main" on server A and then "Main" on server B, connections to "Main" use server
                // A's credentials and the second entry is dropped without error.
                _databaseConnectionsCredentials.TryAdd(commonBase.DatabaseName, databaseConnectionCredentials);
            }
        }

        /// <summary>
        /// Returns a new list copied from the dictionary's keys, so callers can hold it safely; the
        /// order follows the dictionary and is not sorted.
        /// </summary>
        public IReadOnlyList<string> GetDatabaseNames() => _databaseConnectionsCredentials.Keys.ToList();

        /// <summary>
        /// Only checks that the name is configured and does not open a connection, so success does
        /// not prove the server is reachable. Returning a plain Result keeps the credentials from
        /// leaving the class.
        /// </summary>
        public Result CanConnectToDatabase(string databaseName)
        {
            var canConnectToDatabase = CanConnectToDatabaseInternal(databaseName);
            return canConnectToDatabase.IsSuccess
                ? Result.Success()
                : Result.Failure(canConnectToDatabase.Error);
        }

        /// <summary>
        /// The single lookup shared by the public check and ConnectToDatabase, so both give the
        /// same failure text for an unknown name.
        /// </summary>
        private Result<DatabaseConnectionCredentials> CanConnectToDatabaseInternal(string databaseName)
        {
            if (!_databaseConnectionsCredentials.TryGetValue(databaseName,
                    out DatabaseConnectionCredentials databaseConnectionCredentials))
            {
                return Result.Failure<DatabaseConnectionCredentials>(
                    $@"База данных с именем ""{databaseName}"" не существует");
            }

            return Result.Success(databaseConnectionCredentials);
        }

        /// <summary>
        /// The caller owns the returned open session and must dispose it; every caller in this
        /// class does so with a using block.
        /// </summary>
        private DbSession ConnectToDatabase(string databaseName)
        {
            var canConnectToDatabaseResult = CanConnectToDatabaseInternal(databaseName);
            if (canConnectToDatabaseResult.IsFailure)
            {
                throw new InvalidOperationException(canConnectToDatabaseResult.Error);
            }

            DatabaseConnectionCredentials databaseConnectionCredentials = canConnectToDatabaseResult.Value;
            // The class name is passed as the session's client name, so sessions opened here can
            // be told apart on the database side.
            var dbSession = new DbSession(
                databaseConnectionCredentials.ConnectionInfo,
                databaseConnectionCredentials.UserLogin,
                databaseConnectionCredentials.UserPassword,
                nameof(DatabaseConnectionService),
                null);
            try
            {
                dbSession.Open();
                // Open can return without throwing yet leave the session closed, so that case is
                // turned into an exception here instead of failing later inside a query.
                if (dbSession.IsOpen == false)
                {
                    throw new InvalidOperationException(
                        $"Не удалось установить соединение с базой данных {databaseName}");
                }
            }
            catch
            {
                // Covers exceptions from Open and the closed-session exception thrown just above,
                // so a session that failed to open is disposed and not leaked. The bare throw
                // rethrows with the original stack trace.
                dbSession.Dispose();
                dbSession = null;
                throw;
            }

            return dbSession;
        }

        /// <summary>
        /// The filter arguments go unchanged to the database routine, which decides how they are
        /// used.
        /// </summary>
        public IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks(string databaseName, long taskId,
            int taskState, string externalServiceId, bool forAllUsers)
        {
            // The using block disposes the session even if the routine or the row mapping throws.
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                var serverReportAsyncTasks = DbLoodsmanSession.AT_GetServerReportAsyncTasks(dbSession,
                    taskId: taskId,
                    taskState: taskState,
                    externalServiceId: externalServiceId,
                    forAllUsers: forAllUsers,
                    iterator: query =>
                    {
                        // All rows are read into the list inside the reader callback, so the
                        // result is complete before the session is disposed and the caller never
                        // touches the reader.
                        return query.ExecuteReader(reader =>
                        {
                            var result = new List<AsyncTaskServerReportDao>();
                            while (reader.Read())
                            {
                                // Missing numeric columns become 0 and missing start or modified
                                // times become DateTime.MinValue, while finish time and external
                                // service type stay null. String columns use ToString, which for
                                // DBNull gives an empty string, so a database NULL arrives as ""
                                // rather than null. Convert.ToInt16 throws OverflowException for
                                // values outside the short range, and that aborts the whole read.
                                var item = new AsyncTaskServerReportDao
                                {
                                    Id = reader[@"_ID"] == DBNull.Value ? 0 : Convert.ToInt64(reader[@"_ID"]),
                                    Info = reader[@"_INFO"]?.ToString(),
                                    Result = reader[@"_RESULT"]?.ToString(),
                                    StartDateTime = reader[@"_START_DATE_TIME"] != DBNull.Value
                                        ? Convert.ToDateTime(reader[@"_START_DATE_TIME"])
                                        : new DateTime(),
                                    ModifiedDateTime = reader[@"_MODIFIED_DATE_TIME"] != DBNull.Value
                                        ? Convert.ToDateTime(reader[@"_MODIFIED_DATE_TIME"])
                                        : new DateTime(),
                                    FinishDateTime = reader[@"_FINISH_DATE_TIME"] != DBNull.Value
                                        ? Convert.ToDateTime(reader[@"_FINISH_DATE_TIME"])
                                        : null,
                                    ErrorCode = reader[@"_ERROR_CODE"]?.ToString(),
                                    ErrorMessage = reader[@"_ERROR_MESSAGE"]?.ToString(),
                                    ExternalServiceId = reader[@"_EXTERNAL_SERVICE_ID"]?.ToString(),
                                    ExternalServiceType = reader[@"_EXTERNAL_SERVICE_TYPE"] != DBNull.Value
                                        ? Convert.ToInt16(reader[@"_EXTERNAL_SERVICE_TYPE"])
                                        : null,
                                    State = reader[@"_STATE"] == DBNull.Value
                                        ? (short)0
                                        : Convert.ToInt16(reader[@"_STATE"]),
                                    ServerReportId = reader[@"_REPORT_ID"] == DBNull.Value
                                        ? 0
                                        : Convert.ToInt32(reader[@"_REPORT_ID"]),
                                    ServerReportExportFormat = reader[@"_REPORT_EXPORT_FORMAT"] == DBNull.Value
                                        ? (short)0
                                        : Convert.ToInt16(reader[@"_REPORT_EXPORT_FORMAT"]),
                                    ServerReportFileName = reader[@"_REPORT_FILE_NAME"]?.ToString()
                                };
                                result.Add(item);
                            }

                            return result;
                        });
                    });
                return serverReportAsyncTasks;
            }
        }

        /// <summary>
        /// Same pattern as the server-report read, adding optional start and finish time filters
        /// and leaving out the report-specific columns.
        /// </summary>
        public IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks(string databaseName,
            long taskId, int taskState, string externalServiceId, DateTime? startDateTime, DateTime? finishDateTime,
            bool forAllUsers)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                var backgroundConversionAsyncTasks =
                    DbLoodsmanSession.AT_GetBackgroundConversionAsyncTasks(dbSession,
                        taskId: taskId,
                        taskState: taskState,
                        externalServiceId: externalServiceId,
                        startDateTime: startDateTime,
                        finishDateTime: finishDateTime,
                        forAllUsers: forAllUsers,
                        iterator: query =>
                        {
                            return query.ExecuteReader(reader =>
                            {
                                var result = new List<AsyncTaskBackgroundConversionDao>();
                                while (reader.Read())
                                {
                                    // Same null defaults as the server-report mapping: 0 for ID
                                    // and state, DateTime.MinValue for start and modified times,
                                    // null for finish time and service type, and "" for NULL
                                    // strings.
                                    var item = new AsyncTaskBackgroundConversionDao
                                    {
                                        Id = reader[@"_ID"] == DBNull.Value ? 0 : Convert.ToInt64(reader[@"_ID"]),
                                        Info = reader[@"_INFO"]?.ToString(),
                                        Result = reader[@"_RESULT"]?.ToString(),
                                        StartDateTime = reader[@"_START_DATE_TIME"] != DBNull.Value
                                            ? Convert.ToDateTime(reader[@"_START_DATE_TIME"])
                                            : new DateTime(),
                                        ModifiedDateTime = reader[@"_MODIFIED_DATE_TIME"] != DBNull.Value
                                            ? Convert.ToDateTime(reader[@"_MODIFIED_DATE_TIME"])
                                            : new DateTime(),
                                        FinishDateTime = reader[@"_FINISH_DATE_TIME"] != DBNull.Value
                                            ? Convert.ToDateTime(reader[@"_FINISH_DATE_TIME"])
                                            : null,
                                        ErrorCode = reader[@"_ERROR_CODE"]?.ToString(),
                                        ErrorMessage = reader[@"_ERROR_MESSAGE"]?.ToString(),
                                        ExternalServiceId = reader[@"_EXTERNAL_SERVICE_ID"]?.ToString(),
                                        ExternalServiceType = reader[@"_EXTERNAL_SERVICE_TYPE"] != DBNull.Value
                                            ? Convert.ToInt16(reader[@"_EXTERNAL_SERVICE_TYPE"])
                                            : null,
                                        State = reader[@"_STATE"] == DBNull.Value
                                            ? (short)0
                                            : Convert.ToInt16(reader[@"_STATE"])
                                    };
                                    result.Add(item);
                                }

                                return result;
                            });
                        });
                return backgroundConversionAsyncTasks;
            }
        }

        /// <summary>
        /// Each write method opens and closes its own session, so two consecutive calls, for
        /// example marking a task as finalizing and then saving its result, run on separate
        /// connections with nothing tying them together.
        /// </summary>
        public void MarkAsyncTaskAsFinalizing(string databaseName, long taskId, string result,
            DateTime modifiedDateTime)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                DbLoodsmanSession.AT_MarkAsyncTaskAsFinalizing(dbSession, taskId, result, modifiedDateTime);
            }
        }

        /// <summary>
        /// The file content and its size are passed as separate arguments; this method does not
        /// check that reportFileSize equals reportFileContent.Length.
        /// </summary>
        public void SaveServerReportAsyncTaskResult(string databaseName, long taskId, byte[] reportFileContent,
            long reportFileSize, string reportFileName, DateTime finishDateTime)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                DbLoodsmanSession.AT_SaveServerReportAsyncTaskResult(
                    dbSession,
                    taskId: taskId,
                    reportFileContent: reportFileContent,
                    reportFileSize: reportFileSize,
                    reportFileName: reportFileName,
                    finishDateTime: finishDateTime);
            }
        }

        /// <summary>
        /// Records only the finish time; unlike the failure path it sends no result or error text.
        /// </summary>
        public void FinishBackgroundConversionAsyncTask(string databaseName, long taskId, DateTime finishDateTime)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                DbLoodsmanSession.AT_FinishBackgroundConversionAsyncTask(
                    dbSession,
                    taskId: taskId,
                    finishDateTime: finishDateTime);
            }
        }

        /// <summary>
        /// Error code, message and finish time are passed as given, without checks, to the database
        /// routine.
        /// </summary>
        public void MarkAsyncTaskAsFailed(
            string databaseName,
            long taskId,
            string errorCode,
            string errorMessage,
            DateTime finishDateTime)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                DbLoodsmanSession.AT_MarkAsyncTaskAsFailed(
                    dbSession,
                    taskId,
                    errorCode,
                    errorMessage,
                    finishDateTime);
            }
        }

        /// <summary>
        /// Any failure, including an unknown database name, reaches the caller as an exception,
        /// since ConnectToDatabase throws instead of returning a Result.
        /// </summary>
        public void DeleteAsyncTask(string databaseName, long taskId)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                DbLoodsmanSession.AT_DeleteAsyncTask(dbSession, taskId);
            }
        }

        /// <summary>
        /// Returns the reports and folders as one flat list; callers can rebuild the hierarchy from
        /// each item's ParentId.
        /// </summary>
        public IReadOnlyList<ReportItemDao> GetAllReportItems(string databaseName)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                var reportItems = DbLoodsmanSession.CVI_GetReportsAndFolders(
                    dbSession,
                    objectId: -1,
                    iterator: query =>
                        query.ExecuteReader(reader =>
                        {
                            var result = new List<ReportItemDao>();
                            while (reader.Read())
                            {
                                // IDs, parent, type and usage default to 0 when NULL, so a root
                                // item and an item with a NULL parent both end up with ParentId 0.
                                // IsFavorite stays null when absent, and both GUID columns go
                                // through ParseGuid, so they can be stored as a uniqueidentifier,
                                // raw bytes or text.
                                var item = new ReportItemDao
                                {
                                    Id = reader[@"_ID"] == DBNull.Value ? 0 : Convert.ToInt32(reader[@"_ID"]),
                                    ParentId = reader[@"_ID_PARENT"] == DBNull.Value
                                        ? 0
                                        : Convert.ToInt32(reader[@"_ID_PARENT"]),
                                    Type = reader[@"_OBJECT_TYPE"] != DBNull.Value
                                        ? Convert.ToInt16(reader[@"_OBJECT_TYPE"])
                                        : 0,
                                    UsageType = reader[@"_USED"] == DBNull.Value
                                        ? 0
                                        : Convert.ToInt32(reader[@"_USED"]),
                                    Name = reader[@"_OBJECT_NAME"]?.ToString(),
                                    Description = reader[@"_OBJECT_HINT"]?.ToString(),
                                    ProcedureName = reader[@"_PROC_NAME"]?.ToString(),
                                    TemplateName = reader[@"_TEMPLATE_NAME"]?.ToString(),
                                    TemplateDescription = reader[@"_TEMPLATE_DESCRIPTION"]?.ToString(),
                                    TemplatePath = reader[@"_FILE_NAME"]?.ToString(),
                                    TemplateType = reader[@"_TEMPLATE_TYPE"]?.ToString(),
                                    IsFavorite = reader[@"_IS_FAVORITE"] != DBNull.Value
                                        ? Convert.ToInt32(reader[@"_IS_FAVORITE"])
                                        : null,
                                    ScriptGuid = ParseGuid(reader[@"_SCRIPT_GUID"]),
                                    ArchiveGuid = ParseGuid(reader[@"_ARCHIVE_GUID"])
                                };
                                result.Add(item);
                            }

                            return result;
                        }));
                return reportItems;
            }
        }

        public IReadOnlyList<ReportTemplateDao> GetAllReportTemplates(string databaseName)
        {
            using (var dbSession = ConnectToDatabase(databaseName))
            {
                // The template read follows the same session and mapping pattern as the report
                // item read.
                var templates = DbLoodsmanSession.CVI_GetReportTemplatesInfo(
                    dbSession,
                    reportTemplateId: -1,
                    iterator: query =>
                        query.ExecuteReader(reader =>
                        {
                            var result = new List<ReportTemplateDao>();
                            while (reader.Read())
                            {
                                // A NULL template ID becomes 0, and NULL text columns become ""
                                // through DBNull's ToString.
                                var item = new ReportTemplateDao
                                {
                                    Id = reader[@"_REPORT_TEMPLATE_ID"] == DBNull.Value
                                        ? 0
                                        : Convert.ToInt32(reader[@"_REPORT_TEMPLATE_ID"]),
                                    Name = reader[@"_REPORT_TEMPLATE_NAME"]?.ToString(),
                                    Description = reader[@"_DESCRIPTION"]?.ToString(),
                                    FileName = reader[@"_FILE_NAME"]?.ToString(),
                                    FilePath = reader[@"_FILE_PATH"]?.ToString(),
                                    Type = reader[@"_REPORT_TEMPLATE_TYPE"]?.ToString(),
                                    ArchiveGuid = ParseGuid(reader[@"_ARCHIVE_GUID"])
                                };
                                result.Add(item);
                            }

                            return result;
                        }));
                return templates;
            }
        }

        /// <summary>
        /// Checks run from the most specific type to the least: NULL first, then a native Guid,
        /// then raw bytes, then text; anything unrecognised yields null instead of throwing, so one
        /// bad value does not fail the whole read.
        /// </summary>
        private static Guid? ParseGuid(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            if (value is Guid guid)
            {
                return guid;
            }

            // Only 16-byte arrays are accepted, read in the byte order of the Guid(byte[])
            // constructor. Arrays of any other length fall through to ToString, which gives the
            // type name, so TryParse fails and the result is null.
            if (value is byte[] bytes && bytes.Length == 16)
            {
                return new Guid(bytes);
            }

            // TryParse accepts the standard text forms, with or without hyphens and braces, so
            // both "3f2504e0-4f89-11d3-9a0c-0305e82c3301" and the same 32 hex digits without
            // hyphens parse to the same value.
            if (Guid.TryParse(value.ToString(), out guid))
            {
                return guid;
            }

            return null;
        }
    }
}
