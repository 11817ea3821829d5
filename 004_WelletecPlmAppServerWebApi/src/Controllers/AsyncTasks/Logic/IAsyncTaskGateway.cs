using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic
{
	/// <summary>
	/// Unlike IDatabaseConnectionService, no member takes a database name here.
	/// </summary>
	public interface IAsyncTaskGateway
	{
		/// <summary>
		/// All three filters are optional, since id and stateId are nullable.
		/// </summary>
		IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks(long? id, int? stateId, string externalServiceId);

		IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks(long? id, int? stateId, string externalServiceId);

		/// <summary>
		/// The returned long is the task id that the Mark, Save, Finish, Delete and Get members
		/// take.
		/// </summary>
		long CreateServerReportAsyncTask(string displayName, int serverReportId, int serverReportExportFormatId, DateTime startDateTime);

		long CreateBackgroundConversionAsyncTask(string displayInfo, DateTime startDateTime);

		/// <summary>
		/// Перейти в состояние "Обрабатывается"
		/// </summary>
		void MarkAsyncTaskAsProcessing(long id, string scriptBatchGuid, int externalServiceTypeId, DateTime modifiedDateTime);

		/// <summary>
		/// Перейти в состояние "Завершается"
		/// </summary>
		void MarkAsyncTaskAsFinalizing(long id, string scriptResult, DateTime modifiedDateTime);

		/// <summary>
		/// Результат фоновой печати отчета с сервера
		/// </summary>
		void SaveServerReportAsyncTaskResult(long id, byte[] content, string contentFileName, DateTime finishDateTime);

		/// <summary>
		/// Unlike the server report path, finishing a conversion stores no result content.
		/// </summary>
		void FinishBackgroundConversionAsyncTask(long id, DateTime finishDateTime);

		/// <summary>
		/// Перейти в состояние "Выполнено с ошибкой"
		/// </summary>
		void MarkAsyncTaskAsFailed(long id, string errorCode, string errorMessage, DateTime finishDateTime);

		/// <summary>
		/// Перейти в состояние "Отменяется"
		/// </summary>
		void MarkAsyncTaskAsCancelled(long id, DateTime finishDateTime);

		/// <summary>
		/// Удалить фоновое задание
		/// </summary>
		void DeleteAsyncTask(long id);

		/// <summary>
		/// Returns bytes, matching the content array passed to SaveServerReportAsyncTaskResult.
		/// </summary>
		byte[] GetServerReportAsyncTaskResult(long id);
	}
}
