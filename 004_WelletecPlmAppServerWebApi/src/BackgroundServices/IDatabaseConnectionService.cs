/*
 * Defines per-database access for background services. Every method takes a database name, so one
 * service instance can serve any database it lists. It can list databases, test a connection, read
 * server report and background conversion async tasks, and move tasks to finalizing, finished or
 * failed. It can also delete tasks and read report items and templates.
 */
using System;
using System.Collections.Generic;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.WebApi.BackgroundServices
{
	public interface IDatabaseConnectionService
	{
		IReadOnlyList<string> GetDatabaseNames();

		Result CanConnectToDatabase(string databaseName);

		/// <summary>
		/// taskId, taskState and externalServiceId are non-nullable here, unlike the nullable
		/// filters taken by IAsyncTaskGateway.
		/// </summary>
		IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks(string databaseName, long taskId, int taskState, string externalServiceId, bool forAllUsers);

		IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks(string databaseName, long taskId, int taskState, string externalServiceId,
			DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers);

		void MarkAsyncTaskAsFinalizing(string databaseName, long taskId, string result, DateTime modifiedDateTime);

		/// <summary>
		/// Unlike IAsyncTaskGateway.SaveServerReportAsyncTaskResult, the caller passes the report
		/// file size separately from its content.
		/// </summary>
		void SaveServerReportAsyncTaskResult(string databaseName, long taskId, byte[] reportFileContent, long reportFileSize, string reportFileName, DateTime finishDateTime);

		void FinishBackgroundConversionAsyncTask(string databaseName, long taskId, DateTime finishDateTime);

		void MarkAsyncTaskAsFailed(string databaseName, long taskId, string errorCode, string errorMessage, DateTime finishDateTime);

		void DeleteAsyncTask(string databaseName, long taskId);

		IReadOnlyList<ReportItemDao> GetAllReportItems(string databaseName);

		IReadOnlyList<ReportTemplateDao> GetAllReportTemplates(string databaseName);
	}
}
