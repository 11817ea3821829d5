using System;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

namespace Welletec.Plm.AppServer.WebApi.BackgroundServices.AsyncTaskTracking
{
	/// <summary>
	/// Фоновый сервис для отслеживания асинхронных задач, которые выполняются во внешних сервисах.
	/// A server report task whose script has finished (Finalizing) is queued by StartTracking; the
	/// service then builds the report from the script result and the report's server template in
	/// the task's own database, and stores the file (Completed) or the error (Failed).
	/// </summary>
	public sealed class AsyncTaskTrackingManager : BackgroundService
	{
		private readonly Channel<(long TaskId, string DatabaseName)> _queue = Channel.CreateUnbounded<(long, string)>();
		private readonly IServiceScopeFactory _serviceScopeFactory;
		private readonly ILogger<AsyncTaskTrackingManager> _logger;

		/// <summary>
		/// The database and report services are taken from a scope for each task, so the service
		/// starts whether or not they are registered yet.
		/// </summary>
		public AsyncTaskTrackingManager(IServiceScopeFactory serviceScopeFactory, ILogger<AsyncTaskTrackingManager> logger)
		{
			_serviceScopeFactory = serviceScopeFactory ?? throw new ArgumentNullException(nameof(serviceScopeFactory));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}

		/// <summary>
		/// Начать отслеживание асинхронной задачи серверного отчёта в указанной базе данных.
		/// </summary>
		public void StartTracking(AsyncTaskServerReport asyncTask, string databaseName)
		{
			ArgumentNullException.ThrowIfNull(asyncTask);
			ArgumentNullException.ThrowIfNull(databaseName);

			_queue.Writer.TryWrite((asyncTask.Id, databaseName));
		}

		protected override async Task ExecuteAsync(CancellationToken stoppingToken)
		{
			await foreach (var (taskId, databaseName) in _queue.Reader.ReadAllAsync(stoppingToken))
			{
				TrackingStatus status;
				try
				{
					status = await TrackAsync(taskId, databaseName, stoppingToken);
				}
				catch (Exception exception) when (exception is not OperationCanceledException)
				{
					_logger.LogError(exception, "Асинхронная задача {TaskId} в базе данных {DatabaseName} не обработана", taskId, databaseName);
					status = TrackingStatus.Failed;
				}

				_logger.LogInformation("Асинхронная задача {TaskId} в базе данных {DatabaseName}: {Status}", taskId, databaseName, status);
			}
		}

		private async Task<TrackingStatus> TrackAsync(long taskId, string databaseName, CancellationToken cancellationToken)
		{
			using var scope = _serviceScopeFactory.CreateScope();
			var databaseConnectionService = scope.ServiceProvider.GetRequiredService<IDatabaseConnectionService>();
			var asyncTaskRepository = new AsyncTaskRepository(new DatabaseAsyncTaskGateway(databaseConnectionService, databaseName));

			var getAsyncTaskResult = asyncTaskRepository.GetServerReportAsyncTaskById(taskId);
			if (getAsyncTaskResult.IsFailure)
			{
				_logger.LogWarning(getAsyncTaskResult.Error);
				return TrackingStatus.Failed;
			}

			var asyncTask = getAsyncTaskResult.Value;
			if (asyncTask.State == AsyncTaskState.Cancelled)
			{
				return TrackingStatus.Cancelled;
			}

			if (asyncTask.State != AsyncTaskState.Finalizing)
			{
				return TrackingStatus.Tracking;
			}

			// ReadyForGenerateServerReport: the script result is there, the report is built from it.
			var reportGateway = new DatabaseReportGateway(databaseConnectionService, databaseName);
			var getServerReportResult = new ReportRepository(reportGateway).GetServerReportById(asyncTask.ServerReportId);
			if (getServerReportResult.IsFailure)
			{
				return Fail(asyncTaskRepository, asyncTask, null, getServerReportResult.Error);
			}

			var serverReport = getServerReportResult.Value;
			var grsFacade = new GlobalReportServiceFacade(
				new ReportTemplateRepository(reportGateway),
				scope.ServiceProvider.GetRequiredService<IServerTemplatesStorage>(),
				scope.ServiceProvider.GetRequiredService<IReportProcessorFactory>());

			var (statusCode, generateResult) = await grsFacade.GenerateInternalServerReport(serverReport.ArchiveGuid!.Value,
				new GenerateInternalServerReportDto
				{
					RunScriptData = asyncTask.Result,
					ExportFormat = asyncTask.ServerReportExportFormat.EnumValue
				});
			if (generateResult.IsFailure)
			{
				return Fail(asyncTaskRepository, asyncTask, statusCode.ToString(), generateResult.Error);
			}

			var (reportStream, reportFilePath) = generateResult.Value;
			using var content = new MemoryStream();
			await using (reportStream)
			{
				await reportStream.CopyToAsync(content, cancellationToken);
			}

			asyncTask.MarkAsCompleted(content.ToArray(), serverReport.Name + Path.GetExtension(reportFilePath));
			asyncTaskRepository.Save(asyncTask);

			return TrackingStatus.ServerReportGenerated;
		}

		private static TrackingStatus Fail(AsyncTaskRepository asyncTaskRepository, AsyncTaskServerReport asyncTask, string errorCode, string errorMessage)
		{
			asyncTask.MarkAsFailed(errorCode, errorMessage);
			asyncTaskRepository.Save(asyncTask);
			return TrackingStatus.Failed;
		}
	}
}
